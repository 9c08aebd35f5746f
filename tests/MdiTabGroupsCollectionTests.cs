using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTabbedMdi;
using Xunit;

namespace Infragistics.Win.UltraWinTabbedMdi.Tests
{
	public class MdiTabGroupsCollectionTests
	{
		[Fact]
		public void NestedTabGroupsSurviveABinaryRoundTripWithKeysExtentsAndParents()
		{
			using ( TestMdi mdi = Nested() )
			{
				ArrayList groups = new ArrayList();
				foreach ( MdiTabGroup tabGroup in mdi.Manager.TabGroups.GetNestedTabGroups( false ) )
				{
					// Keys follow the containers-first order of GetNestedTabGroups(false). The
					// same walk over the copy can then be matched by index.
					tabGroup.Key = "group" + groups.Count;
					groups.Add( tabGroup );
				}

				MdiTabGroupsCollection copy;
				using ( MemoryStream stream = new MemoryStream() )
				{
					// Only the root collection is serialized; the nested groups and their parent
					// links must come back with it.
					new BinaryFormatter().Serialize( stream, mdi.Manager.TabGroups );
					stream.Position = 0;
					copy = (MdiTabGroupsCollection)new BinaryFormatter().Deserialize( stream );
				}

				ArrayList copies = new ArrayList();
				foreach ( MdiTabGroup tabGroup in copy.GetNestedTabGroups( false ) )
					copies.Add( tabGroup );

				// Four groups: the container, the two stacked in it, and the one beside.
				Assert.Equal( 4, copies.Count );
				for ( int i = 0; i < groups.Count; i++ )
				{
					MdiTabGroup original = (MdiTabGroup)groups[ i ], read = (MdiTabGroup)copies[ i ];
					Assert.Equal( original.Key, read.Key );
					Assert.Equal( original.Extent, read.Extent );
					// Parents are compared by key because deserialized groups are new instances.
					Assert.Equal( null == original.Parent ? null : original.Parent.Key, null == read.Parent ? null : read.Parent.Key );
				}

				// Change notification is hooked again: a change of a nested group reaches the root collection.
				int changes = 0;
				copy.SubObjectPropChanged += delegate { changes++; };
				// A single change of a nested group raises exactly one notification at the root,
				// not one per level.
				copy[ "group0" ].TabGroups[ 0 ].Extent += 10;
				Assert.Equal( 1, changes );
			}
		}

		[Fact]
		public void ConstructorRejectsANullArrayOrANullElementWithLocalizedMessages()
		{
			// A null array gives ArgumentNullException naming the parameter. Assert.Throws matches
			// the exact type.
			ArgumentNullException nullArray = Assert.Throws<ArgumentNullException>( () => new MdiTabGroupsCollection( null ) );
			Assert.Equal( "tabGroups", nullArray.ParamName );
			Assert.StartsWith( "The tabGroups array cannot be null.", nullArray.Message );

			// A null element gives a plain ArgumentException, not ArgumentNullException, because
			// Assert.Throws rejects derived types.
			ArgumentException nullElement = Assert.Throws<ArgumentException>( () => new MdiTabGroupsCollection( new MdiTabGroup[] { new MdiTabGroup(), null } ) );
			Assert.Equal( "The tabGroups array cannot contain null elements.", nullElement.Message );

			MdiTabGroup first = new MdiTabGroup(), second = new MdiTabGroup();
			second.Key = "second";
			MdiTabGroupsCollection tabGroups = new MdiTabGroupsCollection( new MdiTabGroup[] { first, second } );
			Assert.Same( first, tabGroups[ 0 ] );
			Assert.Same( second, tabGroups[ "second" ] );
			// An unknown key gives null rather than throwing.
			Assert.Null( tabGroups[ "third" ] );
			Assert.True( tabGroups.Contains( second ) );
			// A group that was never added is not contained, even though it looks like the others.
			Assert.False( tabGroups.Contains( new MdiTabGroup() ) );
			Assert.Equal( new[] { first, second }, Enumerate( tabGroups ) );
		}

		[Fact]
		public void NestedEnumerationVisitsContainersFirstOrLeavesOnly()
		{
			using ( TestMdi mdi = Nested() )
			{
				MdiTabGroup container = mdi.Manager.TabGroups[ 0 ];
				MdiTabGroup beside = mdi.Manager.TabGroups[ 1 ];
				MdiTabGroup top = container.TabGroups[ 0 ], below = container.TabGroups[ 1 ];

				// false lists each container before its children. true lists only groups without
				// children.
				Assert.Equal( new[] { container, top, below, beside }, Enumerate( mdi.Manager.TabGroups.GetNestedTabGroups( false ) ) );
				Assert.Equal( new[] { top, below, beside }, Enumerate( mdi.Manager.TabGroups.GetNestedTabGroups( true ) ) );
				// Index is the position within the parent's collection, so the second stacked
				// group is 1.
				Assert.Equal( 1, below.Index );
			}
		}

		[Fact]
		public void CustomizedStringsReplaceResourcesButNotInUncustomizedLookups()
		{
			// The customized text replaces the resource and is still formatted with the argument.
			Resources.Customizer.SetCustomizedString( "TabContextMenu_Close", "Shut {0}" );
			try
			{
				Assert.Equal( "Shut Alpha", SR.GetString( "TabContextMenu_Close", "Alpha" ) );
				Assert.Equal( "&Close", SR.GetUncustomizedString( "TabContextMenu_Close" ) );
			}
			finally
			{
				// Setting null removes the customization; it is done in finally so other tests see
				// the resource text.
				Resources.Customizer.SetCustomizedString( "TabContextMenu_Close", null );
			}

			Assert.Equal( "&Close", SR.GetString( "TabContextMenu_Close" ) );

			// The description and category of ViewStyle are read through TypeDescriptor, as a
			// property grid would show them.
			PropertyDescriptor viewStyle = TypeDescriptor.GetProperties( typeof( UltraTabbedMdiManager ) )[ "ViewStyle" ];
			Assert.Equal( "The overall look of the tab groups and splitter bars.", viewStyle.Description );
			Assert.Equal( "Appearance", viewStyle.Category );
		}

		[Fact]
		public void LicenceAttributeOfTheManagerListsTheProductsItIsLicensedWith()
		{
			UltraLicenseBaseAttribute licence = (UltraLicenseBaseAttribute)Attribute.GetCustomAttribute( typeof( UltraTabbedMdiManager ), typeof( UltraLicenseBaseAttribute ) );
			Assert.Equal( "UltraTabbedMdiManager", licence.ComponentName );

			UltraProductInfoBase[] products = licence.GetLicensedWithProducts();
			// Thirty products; only the first and the last names are pinned.
			Assert.Equal( 30, products.Length );
			Assert.Equal( "Infragistics Ultimate", products[ 0 ].ProductName );
			Assert.Equal( "NetAdvantage Win Client", products[ 29 ].ProductName );
		}

		// Alpha and Gamma stacked in the first root group, Beta beside them.
		private static TestMdi Nested()
		{
			TestMdi mdi = new TestMdi( "Alpha", "Beta", "Gamma" );
			// Nesting is enabled before the moves, so the horizontal move can stack Gamma inside
			// Alpha's group.
			mdi.Manager.AllowNestedTabGroups = DefaultableBoolean.True;
			mdi.Tab( "Beta" ).MoveToNewGroup( Orientation.Vertical );
			mdi.Tab( "Gamma" ).MoveToNewGroup( Orientation.Horizontal );
			// Messages are pumped before the tests read the layout.
			TestMdi.Pump();
			return mdi;
		}

		private static object[] Enumerate( IEnumerable items )
		{
			ArrayList list = new ArrayList();
			foreach ( object item in items )
				list.Add( item );
			return list.ToArray();
		}
	}
}
