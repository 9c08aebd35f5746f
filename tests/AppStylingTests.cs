using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTabs;
using Xunit;

namespace Infragistics.Win.UltraWinTabbedMdi.Tests
{
	/// <summary>
	/// xUnit creates one instance per test and disposes it afterwards. Dispose resets the style
	/// manager, so roles, component properties and the resolution order set here do not leak into
	/// the next test.
	/// </summary>
	public class AppStylingTests : IDisposable
	{
		private const string Component = StyleUtils.UltraTabbedMdiManagerRoleName;

		public void Dispose()
		{
			StyleManager.Reset();
		}

		[Fact]
		public void AStyleReachesSplittersTabStyleAndViewStyleAndSoDoItsChanges()
		{
			using ( TestMdi mdi = new TestMdi( "One", "Two" ) )
			{
				// Moving a tab to a new group puts a splitter between the groups, so
				// SplitterControl has something to draw.
				mdi.Tab( "Two" ).MoveToNewGroup( Orientation.Vertical );
				MdiTabGroup tabGroup = mdi.Manager.TabGroups[ 0 ];

				StyleManager.SetRoleAppearance( "MdiSplitterBar", RoleState.Normal, new AppearanceData { BackColor = Color.Red } );
				StyleManager.SetComponentProperty( Component, "TabStyle", TabStyle.Flat );
				StyleManager.SetComponentProperty( Component, "ViewStyle", ViewStyle.Office2007 );
				// The style is applied after the controls exist. These asserts show it reaches the
				// splitter, the tab style and the view style without recreating anything.
				Assert.Equal( Color.Red.ToArgb(), SplitterPixel( tabGroup.SplitterControl ) );
				Assert.Equal( TabStyle.Flat, tabGroup.SettingsResolved.TabStyle );
				Assert.Equal( ViewStyle.Office2007, mdi.Manager.ViewStyleResolved );

				// Changing the same settings again must replace the earlier values, not keep the
				// ones resolved first.
				StyleManager.SetRoleAppearance( "MdiSplitterBar", RoleState.Normal, new AppearanceData { BackColor = Color.Blue } );
				StyleManager.SetComponentProperty( Component, "TabStyle", TabStyle.Standard );
				StyleManager.SetComponentProperty( Component, "ViewStyle", ViewStyle.VisualStudio2005 );
				Assert.Equal( Color.Blue.ToArgb(), SplitterPixel( tabGroup.SplitterControl ) );
				Assert.Equal( TabStyle.Standard, tabGroup.SettingsResolved.TabStyle );
				Assert.Equal( ViewStyle.VisualStudio2005, mdi.Manager.ViewStyleResolved );
			}
		}

		[Fact]
		public void ResolutionOrderDecidesBetweenTheControlAndTheStyle()
		{
			using ( TestMdi mdi = new TestMdi( "One" ) )
			{
				UltraTabbedMdiManager manager = mdi.Manager;
				manager.ViewStyle = ViewStyle.Office2003;
				StyleManager.SetComponentProperty( Component, "ViewStyle", ViewStyle.Office2007 );

				// The control says Office2003 and the style says Office2007. Each order must pick
				// the side it names first, or the only side for the "Only" orders.
				StyleManager.ResolutionOrder = ResolutionOrder.ControlOnly;
				Assert.Equal( ViewStyle.Office2003, manager.ViewStyleResolved );
				StyleManager.ResolutionOrder = ResolutionOrder.StyleOnly;
				Assert.Equal( ViewStyle.Office2007, manager.ViewStyleResolved );
				StyleManager.ResolutionOrder = ResolutionOrder.ControlThenStyle;
				Assert.Equal( ViewStyle.Office2003, manager.ViewStyleResolved );
				StyleManager.ResolutionOrder = ResolutionOrder.StyleThenControl;
				Assert.Equal( ViewStyle.Office2007, manager.ViewStyleResolved );

				// What one side leaves unset comes from the other, else from the fallback.
				StyleManager.SetComponentProperty( Component, "ViewStyle", null );
				Assert.Equal( ViewStyle.Office2003, manager.ViewStyleResolved );
				// With the style property cleared and the control back at Default, neither side
				// sets a value, and the result is Standard.
				manager.ViewStyle = ViewStyle.Default;
				Assert.Equal( ViewStyle.Standard, manager.ViewStyleResolved );
				// StyleManager.ViewStyle supplies the value only when both the component property
				// and the control leave it unset.
				StyleManager.ViewStyle = Infragistics.Win.AppStyling.ViewStyle.Office2003;
				Assert.Equal( ViewStyle.Office2003, manager.ViewStyleResolved );

				// A group or a tab outside a manager has no component role: the control's value is taken.
				Assert.Equal( UIElementButtonStyle.Flat, StyleUtils.CacheButtonStylePropertyValue( new MdiTabGroup(), StyleUtils.TabGroupCachedProperty.ButtonStyle,
					StyleUtils.Role.CloseButton, UIElementButtonStyle.Flat, UIElementButtonStyle.Default ) );
				using ( Form form = new Form() )
					Assert.Equal( UIElementBorderStyle.Solid, StyleUtils.CalculateBorderStyle( new MdiTab( form ), StyleUtils.GetRole( manager, StyleUtils.Role.TabItemHorzTop ),
						StyleUtils.CachedProperty.BorderSplitter, UIElementBorderStyle.Solid, UIElementBorderStyle.Raised ) );
			}
		}

		[Fact]
		public void RolesTakeWhatTheyLeaveUnsetFromTheirBaseRolesAndTheirStatesFromTheTab()
		{
			using ( TestMdi mdi = new TestMdi( "One", "Two" ) )
			{
				// The horizontal role sets only BackColor, so its BorderColor must come from the
				// base role MdiSplitterBar. The vertical splitter uses the base role alone.
				StyleManager.SetRoleAppearance( "MdiSplitterBar", RoleState.Normal, new AppearanceData { BackColor = Color.Red, BorderColor = Color.Green } );
				StyleManager.SetRoleAppearance( "MdiSplitterBarHorizontal", RoleState.Normal, new AppearanceData { BackColor = Color.Blue } );
				Assert.Equal( new[] { Color.Red, Color.Green }, SplitterColors( mdi.Manager, Orientation.Vertical ) );
				Assert.Equal( new[] { Color.Blue, Color.Green }, SplitterColors( mdi.Manager, Orientation.Horizontal ) );

				StyleManager.SetRoleAppearance( "TabItemHorizontalTop", RoleState.Normal, new AppearanceData { BackColor = Color.Yellow } );
				// The selected tab takes the Selected state of the MDI role. The unselected tab
				// falls through to the Normal state of the general tab role.
				StyleManager.SetRoleAppearance( "MdiTabItemHorizontalTop", RoleState.Selected, new AppearanceData { BackColor = Color.Green } );
				Assert.Equal( Color.Green, TabBackColor( mdi.Tab( "Two" ), true ) );
				Assert.Equal( Color.Yellow, TabBackColor( mdi.Tab( "One" ), false ) );

				// After moving the tabs to the bottom, neither top-orientation role applies, so
				// the back colour falls back to SystemColors.Window.
				mdi.Manager.TabGroups[ 0 ].Settings.TabOrientation = TabOrientation.BottomLeft;
				Assert.Equal( SystemColors.Window, TabBackColor( mdi.Tab( "Two" ), true ) );
			}
		}

		[Fact]
		public void CachedValuesAreResolvedAgainWhenTheControlOrTheStyleChanges()
		{
			using ( TestMdi mdi = new TestMdi( "One" ) )
			{
				UltraTabbedMdiManager manager = mdi.Manager;
				MdiTabGroup tabGroup = manager.TabGroups[ 0 ];
				// Defaults before any style: RaisedSoft splitter borders and Standard tabs.
				Assert.Equal( UIElementBorderStyle.RaisedSoft, manager.SplitterBorderStyleResolved );
				Assert.Equal( TabStyle.Standard, tabGroup.SettingsResolved.TabStyle );

				// A role border style must replace the cached default. An explicit control value
				// set afterwards must then win over it.
				StyleManager.SetRoleBorderStyle( "MdiSplitterBar", UIElementBorderStyle.Solid );
				Assert.Equal( UIElementBorderStyle.Solid, manager.SplitterBorderStyleResolved );
				manager.SplitterBorderStyle = UIElementBorderStyle.Dashed;
				Assert.Equal( UIElementBorderStyle.Dashed, manager.SplitterBorderStyleResolved );

				// Changing a group's own settings also invalidates the resolved value.
				tabGroup.Settings.TabStyle = TabStyle.Flat;
				Assert.Equal( TabStyle.Flat, tabGroup.SettingsResolved.TabStyle );
			}
		}

		private static int SplitterPixel( SplitterBarControl splitter )
		{
			// One pixel near the left edge at half height is taken as the splitter's back colour.
			using ( Bitmap bitmap = new Bitmap( splitter.Width, splitter.Height ) )
			{
				splitter.DrawToBitmap( bitmap, new Rectangle( Point.Empty, splitter.Size ) );
				return bitmap.GetPixel( 1, splitter.Height / 2 ).ToArgb();
			}
		}

		private static Color[] SplitterColors( UltraTabbedMdiManager manager, Orientation orientation )
		{
			AppearanceData appearance = new AppearanceData();
			// Both flags are requested, so a role that sets only one of the colours leaves the
			// other to its base role.
			AppearancePropFlags requested = AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor;
			manager.ResolveSplitterAppearance( ref appearance, ref requested, orientation );
			return new[] { appearance.BackColor, appearance.BorderColor };
		}

		private static Color TabBackColor( ITabItem tab, bool selected )
		{
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requested = AppearancePropFlags.BackColor;
			tab.ResolveAppearance( ref appearance, ref requested, selected, false );
			return appearance.BackColor;
		}
	}
}
