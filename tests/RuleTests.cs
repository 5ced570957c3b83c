/*
 * Checks the rules under the jobs: star targets, kept records, the Magic pack's star threshold,
 * the offers to buy when keys run out, and refused invite codes.
 */
using Xunit;
using static Player;

/// <summary>The rules and error paths that the jobs rest on.</summary>
public class RuleTests {
	[Theory]
	[InlineData(0, "[star_gold] | EndStar2 [star_grey] | EndStar3 [star_grey] | PassTip | NeedScore \"27\"", "2")]
	[InlineData(2, "[star_gold] | EndStar2 [star_gold] | EndStar3 [star_grey] | PassTip | NeedScore \"7\"", "3")]
	public void StarsFollowTheLevelsTargets(int stars, string shown, string grade) {
		// Pass(0) scores 3 and Pass(2) scores 23, and each run saves a grade one above its gold
		// stars.
		var player = new Player(Returning);
		Assert.Contains("EndStar1 " + shown, Flat(player.Play(ToLevel(1) + Pass(stars) + "show End")));
		Assert.Equal(grade, player.Saved("gradegreen1"));
	}

	[Fact]
	public void RecordAndGradeAreKeptUnlessBeatenAndTheNextLevelsStarsStay() {
		var player = new Player(Returning + "gradegreen2=3");
		// The replay scores only 3, so the record of 23 and grade 3 stay, and gradegreen2=3 is not
		// lowered when level 1 is passed again.
		var output = player.Play(ToLevel(1) + Pass(2) + "click EndReplay; wait 1.2; " + Pass(0) + "show End; click EndMenu; wait 1.2; show Enter");
		Assert.Contains("ScoreGet \"3\" | ScoreRecord \"23\"", Flat(output));
		Assert.Equal("23", player.Saved("recordgreen1"));
		Assert.Equal("3", player.Saved("gradegreen1"));
		Assert.Equal("3", player.Saved("gradegreen2"));
		Assert.Contains("Title [title]", output);
	}

	[Theory]
	[InlineData("3", "LockMagic [lock] | StarsMagic \"74\" | TotalMagic \"75\"")]
	[InlineData("4", "PackMagic [magicBtn2] | StarsMagic \"0\" | TotalMagic \"45\"")]
	public void MagicOpensAt75StarsOfGreenOrangeAndTheFirstTenBlue(string lastOrange, string shown) {
		// Blue 11 and 15 add no stars here, since only the first ten blue count; 14 × 3 orange +
		// 10 × 3 green = 72, plus orange 15 at grade 3 (2 stars) gives 74, or 75 at grade 4.
		var save = Returning + "gradeblue11=4 gradeblue15=4 gradeorange15=" + lastOrange;
		for (int i = 1; i <= 14; i++) save += $" gradeorange{i}=4" + (i <= 10 ? $" gradegreen{i}=4" : "");
		Assert.Contains(shown, Flat(new Player(save).Play(ToPackMenu + "show ModuleMagic")));
	}

	[Fact]
	public void WithoutKeysTheLevelAndSkipPanelsOfferToBuy() {
		var locked = new Player(Returning + "keyNumber=0").Play(ToPackMenu + "click PackStart; wait 3.5; click btn_level(Clone)#2; click KeySure; show KeyOpen");
		Assert.Contains("KeyBack [keyback] | KeyBuy", Flat(locked));
		var skip = new Player(Returning + "keyNumber=0").Play(ToLevel(1) + Fail + "click EndQuickPass; click EndKey; wait 0.1; show QuickPass");
		Assert.Contains("EndQuitQuickPass [endquitquickpass] | BuyKeyEnd", Flat(skip));
	}

	[Theory]
	[InlineData("ah99h")]
	[InlineData("zzzzz")]
	[InlineData("")]
	public void OwnUnknownOrEmptyInviteCodesAreRefused(string code) {
		var player = new Player(Returning);
		Assert.Contains("TipReinput", player.Play(ToPackMenu + $"click PackSecret; type {code}; wait 0.1; click InviteSubmit; show InvitePanel"));
		Assert.Null(player.Saved("IsLocked_Secret"));
	}

	[Fact]
	public void PassingAPacksLastLevelLeadsBackToTheNextPack() {
		// Passing level 10, the pack's last, returns to the pack menu at the same -6.24 spot as
		// after a swipe.
		var output = new Player(Returning + "gradegreen10=1").Play(ToLevel(10) + Pass(0) + "click EndNext; wait 2; show LevelView");
		Assert.Contains("Modules @-6.24,0", output);
	}
}
