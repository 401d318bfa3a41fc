// The rules that need no scene, through GameFlow's own methods: the easing helpers, line
// counting, the dialogue tables and the member and fan groups.
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// xUnit builds a new instance of the test class for each Fact, so every test starts from a
	/// fresh GameFlow.
	/// </summary>
	readonly GameFlow game = new GameFlow();

	[Fact]
	public void SmoothApproachRampsUpCruisesRampsDownAndHolds()
	{
		Assert.Equal( 0, GameFlow.SmoothApproach( -1, 0.5f, 4.5f, 5, 3.5f ) );
		Assert.Equal( 0.25f, GameFlow.SmoothApproach( 0.25f, 0.5f, 4.5f, 5, 4 ), 5 );
		// At time 2 the expected value is the 0.875 gained while ramping up to 3.5 over the first
		// 0.5, plus 1.5 more time units at the full 3.5, giving 6.125.
		Assert.Equal( 3.5f * 0.25f + 1.5f * 3.5f, GameFlow.SmoothApproach( 2, 0.5f, 4.5f, 5, 3.5f ), 4 );
		Assert.Equal( 15.75f - 0.25f * 3.5f * 0.25f / 0.5f * 0.5f, GameFlow.SmoothApproach( 4.75f, 0.5f, 4.5f, 5, 3.5f ), 4 );
		// Past the end the value holds at 15.75, which is 3.5 times 4.5.
		Assert.Equal( 15.75f, GameFlow.SmoothApproach( 6, 0.5f, 4.5f, 5, 3.5f ), 4 );
	}

	[Fact]
	public void SmoothFloatKeepsAShareOfTheGapAndSnapsAtTheLimit()
	{
		// 0.9 of the gap of 10 is kept, so the value moves from 10 to 9; the gap is still above
		// 0.01, so the static end flag stays false.
		Assert.Equal( 9, GameFlow.SmoothFloat( 10, 0, 0.9f, 0.01f ), 5 );
		Assert.False( GameFlow.bSmoothFloatEnd );
		// A gap of 0.005 is under the 0.01 limit, so the result snaps exactly to the target and
		// the flag becomes true.
		Assert.Equal( 2, GameFlow.SmoothFloat( 2.005f, 2, 0.9f, 0.01f ) );
		Assert.True( GameFlow.bSmoothFloatEnd );

		// x is already within the limit but y is not, so y moves halfway from 10 to 5 and the flag
		// stays false.
		Vector3 v = GameFlow.SmoothVector3( new Vector3( 1.001f, 10, 2 ), new Vector3( 1, 0, 2 ), 0.5f, 0.01f );
		Assert.Equal( 5, v.y, 5 );
		Assert.False( GameFlow.bSmoothFloatEnd );
		v = GameFlow.SmoothVector3( new Vector3( 1.001f, 0.001f, 2 ), new Vector3( 1, 0, 2 ), 0.5f, 0.01f );
		Assert.Equal( 0, v.y );
		Assert.True( GameFlow.bSmoothFloatEnd );
	}

	[Fact]
	public void CountCRNumCountsLineFeedsOnly()
	{
		Assert.Equal( 0, game.CountCRNum( "" ) );
		// Only the two \n characters count; the bare \r after c adds nothing.
		Assert.Equal( 2, game.CountCRNum( "a\nb\r\nc\r" ) );
	}

	[Fact]
	public void GroupNamesMapToTheirGroups()
	{
		Assert.Equal( GameDefs.membergroup_god3, game.GetMemberGroup( "GOD3" ) );
		Assert.Equal( GameDefs.membergroup_e_sashi, game.GetMemberGroup( "E-SASHI" ) );
		// Names with no group of their own here, E and ?, give the all groups.
		Assert.Equal( GameDefs.membergroup_all, game.GetMemberGroup( "E" ) );
		Assert.Equal( GameDefs.wotagroup_favorite, game.GetWotaGroup( "F" ) );
		Assert.Equal( GameDefs.wotagroup_brother, game.GetWotaGroup( "BROTHER" ) );
		Assert.Equal( GameDefs.wotagroup_all, game.GetWotaGroup( "?" ) );
	}

	[Fact]
	public void MemberAndFanGroupsMatchTheirMembers()
	{
		Assert.True( game.isMatchMemberGroup( 2, GameDefs.membergroup_god3 ) );
		Assert.False( game.isMatchMemberGroup( 3, GameDefs.membergroup_god3 ) );
		Assert.False( game.isMatchMemberGroup( 1, GameDefs.membergroup_e_sashi ) );
		Assert.True( game.isMatchMemberGroup( 4, GameDefs.membergroup_e_sashi ) );
		Assert.False( game.isMatchMemberGroup( 0, GameDefs.membergroup_sashi ) );

		// Unset entries keep the array default of 0.
		game.nWotaType = new int[ 13 ];
		game.nWotaType[ 4 ] = GameDefs.wota_favorite;
		game.nWotaType[ 6 ] = GameDefs.wota_normal;
		Assert.True( game.isMatchWotaGroup( 4, GameDefs.wotagroup_favorite ) );
		Assert.False( game.isMatchWotaGroup( 6, GameDefs.wotagroup_favorite ) );
		// Fan 10 is outside wotagroup_all but still belongs to wotagroup_brother.
		Assert.False( game.isMatchWotaGroup( 10, GameDefs.wotagroup_all ) );
		Assert.True( game.isMatchWotaGroup( 10, GameDefs.wotagroup_brother ) );
		Assert.True( game.isMatchWotaGroup( 0, GameDefs.wotagroup_bandana ) );
		Assert.False( game.isMatchWotaGroup( 4, GameDefs.wotagroup_m ) );
		Assert.True( game.isMatchWotaGroup( 5, GameDefs.wotagroup_a ) );
	}

	// For a member and a fan, every offset found points at the text of an entry whose groups
	// match, and every matching entry is found.
	[Fact]
	public void SetupConvDataFindsTheLinesOfEachFan()
	{
		// The fan count and PrepareConv come first. The fan types and member type are set before
		// SetupConvData, and the checks below compare its tables against these same values.
		game.nMaxWotaID = 13;
		game.PrepareConv();
		game.nWotaType = new int[ 13 ];
		for( int i = 0; i < 13; i++ ) game.nWotaType[ i ] = GameDefs.wota_normal;
		game.nWotaType[ 6 ] = GameDefs.wota_favorite;
		game.nWotaType[ 2 ] = GameDefs.wota_bad;
		game.nWotaType[ 8 ] = GameDefs.wota_persistent;
		game.nMemberType = 1;
		game.SetupConvData();

		Check( DialogueData.ConvStr_member, 6, GameDefs.wotagroup_favorite, game.nMemberConvNum[ 6 ], k => game.nMemberConvOffs[ 6, k ], true );
		Check( DialogueData.ConvStr_member, 0, -1, game.nMemberConvNum[ 0 ], k => game.nMemberConvOffs[ 0, k ], true );
		Check( DialogueData.ConvStr_normal, 4, -1, game.nWotaConvNum[ 4 ], k => game.nWotaConvOffs[ 4, k ], true );
		Check( DialogueData.ConvStr_bad, 2, -1, game.nWotaConvNum[ 2 ], k => game.nWotaConvOffs[ 2, k ], true );
		// The persistent table has no member column, and its offsets sit one below the text slot,
		// so 1 is added.
		Check( DialogueData.ConvStr_persistent, 8, -1, game.nPersistentConvNum, k => game.nPersistentConvOffs[ k ] + 1, false );
	}

	/// <summary>
	/// Each table holds triples and ends with E in a first slot. Entry 4, for example, has its text
	/// at 14, and 14 mod 3 is 2.
	/// </summary>
	void Check( string[] table, int wota, int fanGroup, int count, System.Func<int, int> offset, bool memberTag )
	{
		int matches = 0;
		for( int j = 0; table[ j * 3 ] != "E"; j++ )
		{
			bool member = !memberTag || game.isMatchMemberGroup( game.nMemberType, game.GetMemberGroup( table[ j * 3 ] ) );
			// With a member tag the fan group is in the second slot; without one it is in the
			// first.
			int group = game.GetWotaGroup( table[ memberTag ? j * 3 + 1 : j * 3 ] );
			if( member && ( fanGroup < 0 ? game.isMatchWotaGroup( wota, group ) : group == fanGroup ) ) matches++;
		}
		// At least one line must be found, so an empty result can't pass as a match.
		Assert.True( count > 0 );
		Assert.Equal( matches, count );
		for( int k = 0; k < count; k++ )
		{
			int text = offset( k );
			Assert.Equal( 2, text % 3 );
			int entry = text - 2;
			Assert.True( !memberTag || game.isMatchMemberGroup( game.nMemberType, game.GetMemberGroup( table[ entry ] ) ) );
			int group = game.GetWotaGroup( table[ memberTag ? entry + 1 : entry ] );
			Assert.True( fanGroup < 0 ? game.isMatchWotaGroup( wota, group ) : group == fanGroup );
		}
	}
}
