using System.Windows.Forms;
using Infragistics.Win.UltraWinTabbedMdi;
using Xunit;

namespace Infragistics.Win.UltraWinTabbedMdi.Tests
{
	public class UltraTabbedMdiManagerTests
	{
		[Fact]
		public void StartShowsEveryMdiChildAsATabOfTheFirstGroup()
		{
			using ( TestMdi mdi = new TestMdi( "One", "Two" ) )
			{
				MdiTabGroup tabGroup = mdi.Manager.TabGroups[ 0 ];
				Assert.Equal( 2, tabGroup.Tabs.Count );
				Assert.Same( mdi.Parent.MdiChildren[ 0 ], tabGroup.Tabs[ 0 ].Form );
				Assert.Same( mdi.Parent.MdiChildren[ 1 ], tabGroup.Tabs[ 1 ].Form );
				Assert.Same( tabGroup.Tabs[ 1 ], mdi.Manager.ActiveTab );
			}
		}
	}
}
