// The player's own start: typed commands build nothing by hand, run the scene's frames and reach
// the title screen.
using Xunit;

public class PlayerTests : GameTest
{
	[Fact]
	public void TypedCommandsStartTheSceneAndReachTheTitle()
	{
		Assert.True( p.Run( "# the logo first" ) );
		Assert.True( p.Run( "wait 7" ) );
		Assert.Contains( "\n  PanelTitle\n    LabelTitle\n", p.Show() );
		Assert.True( p.Run( "send PushTitleButton NoSuchButton" ) );
		Assert.Contains( "unknown button: NoSuchButton", Printed );
		Assert.False( p.Run( "quit" ) );
		Assert.Contains( "EndPlugins End", Printed );
	}
}
