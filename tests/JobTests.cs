/*
 * Plays each job from the start through Player, which runs the host as its own process with a save
 * file for each Player, and checks the printed scene tree and the saved keys. Save lines such as
 * Returning, or grades like gradegreen1=4, set where a test begins. Asserts on whole tree lines go
 * through Flat, so that a parent and its children can be matched in one string. A later Play on
 * the same Player reads what the earlier one saved, so some tests run in two passes.
 */
using Xunit;
using static Player;

/// <summary>One test for each job of shared/JOBS.md, played from the start.</summary>
public class JobTests {
	[Fact]
	public void FirstStartGrantsAKeyStoresACodeAndShowsTheGuide() {
		// The save file starts empty, so this is a first start: the guide shows before the title.
		var player = new Player();
		var first = player.Play("show Guide(Clone); click GuideOk; show Enter");
		Assert.Contains("GuideOk [guideok]", first);
		Assert.Contains("Title [title]", first);
		Assert.Equal("1", player.Saved("keyNumber"));
		var code = player.Saved("myShareCode");
		Assert.True(GlobelData.instance.isContained(code, ""));

		// The second run reuses the same save, so the guide must stay away and the title must show
		// the stored code.
		var later = player.Play("show");
		Assert.DoesNotContain("Guide", later);
		Assert.Contains("Title [title]", later);
		Assert.Contains(code, later);
	}

	[Fact]
	public void TitlePlaysMusicAndTheMusicButtonPausesAllSound() {
		var output = new Player(Returning).Play("show Game; click Music; show Music; show Game; click Music; show Game; " + ToPackMenu + "show Modules");
		// The order matters: bg_enter plays, the Music button turns to soundoff and the same clip
		// is listed as paused, then a second click makes it play again.
		Assert.Matches(@"Game playing: bg_enter @[^\n]*\n[\s\S]*Music \[soundoff\][^\n]*\nGame playing: bg_enter \(paused\)[^\n]*\n[\s\S]*Game playing: bg_enter @", output);
		Assert.Contains("ModuleStart", output);
	}

	[Fact]
	public void PackMenuShowsStarsKeysCodeOpensFunnyAt20AndSwipes() {
		// Grade 4 counts three stars and grade 3 counts two, so 6 × 3 + 2 = 20 stars, enough to
		// open Funny but short of the 75 that Magic asks for.
		var player = new Player(Returning + "keyNumber=3 gradegreen1=4 gradegreen2=4 gradegreen3=4 gradegreen4=4 gradegreen5=4 gradegreen6=4 gradegreen7=3");
		// Touching at x 400 and then at x 300 before release is a leftward swipe; the module row
		// ends at -6.24.
		var output = player.Play(ToPackMenu + "show LevelView; touch 400 500; touch 300 500; release; wait 1; show Modules");
		var flat = Flat(output);
		Assert.Contains("StarsStart \"20\"", flat);
		Assert.Contains("PackFunny [funnyBtn2] | StarsFunny \"0\" | TotalFunny \"45\"", flat);
		Assert.Contains("LockMagic [lock] | StarsMagic \"20\" | TotalMagic \"75\"", flat);
		Assert.Contains("ShareCode \"AH99H\"", flat);
		Assert.Contains("KeyCount \"3\"", flat);
		Assert.Equal("1", player.Saved("IsLocked_Funny"));
		Assert.Contains("Modules @-6.24,0", output);
	}

	[Fact]
	public void LockedPackShakesThenFiveKeysOpenIt() {
		// With six keys, opening Funny leaves 6 - 5 = 1, too few for Secret, so that panel offers
		// BuyKeys instead.
		var player = new Player(Returning + "keyNumber=6");
		var output = player.Play(ToPackMenu + "click PackFunny; show KeyPanel; wait 1; show KeyPanel; click KeyUnlock; show FunnyChose; "
			+ "click ChoseBack; click KeySecret; click KeyUnlock; show KeyPanel");
		// KeyPanel is not live right after the click; it appears only after the one-second wait.
		Assert.Contains("nothing live is named KeyPanel\nKeyPassObjActive\nKeyPanel @", output);
		Assert.Contains("FunnyChose @", output);
		Assert.Equal("1", player.Saved("IsLocked_Funny"));
		Assert.Contains("KeyUnlock [keyunlock] | BuyKeys", Flat(output));
		Assert.Equal("1", player.Saved("keyNumber"));
	}

	[Fact]
	public void AListedInviteCodeOpensTheSecretPackForGood() {
		var player = new Player(Returning);
		// The code is typed in lower case and shown in upper case.
		var output = player.Play(ToPackMenu + "click PackSecret; type b2tsb; wait 0.1; show InviteCode; click InviteSubmit; show SecretChose");
		Assert.Contains("InviteCode \"B2TSB\"", output);
		Assert.Contains("SecretChose @", output);
		Assert.Equal("1", player.Saved("IsLocked_Secret"));
	}

	[Fact]
	public void PerfectPackShares() {
		Assert.Contains("share: ", new Player(Returning).Play(ToPackMenu + "click PackPerfect"));
	}

	[Fact]
	public void BackClosesTheCodeFieldThenTheKeyPanelThenLeaves() {
		// Each Back closes one layer: first the invite panel, then the key panel, and only then
		// does it leave for the title.
		var output = new Player(Returning).Play(ToPackMenu + "click PackSecret; click Back; wait 1.2; show InvitePanel; "
			+ "click PackFunny; wait 1; click Back; wait 1.2; show KeyPanel; show Back; click Back; wait 1.2; show Enter");
		Assert.Contains("nothing live is named InvitePanel\nKeyPassObjActive\nnothing live is named KeyPanel\nBack [back]", output);
		Assert.Contains("Title [title]", output);
	}

	[Fact]
	public void ChooserShowsEachPacksGridWithStarsAndLocks() {
		// Grade 4 shows three gold stars, grade 1 an open level with no stars, and no grade at all
		// keeps the lock.
		var player = new Player(Returning + "gradegreen1=4 gradegreen2=1 IsLocked_Funny=1 IsLocked_Magic=1 IsLocked_Secret=1");
		var output = Flat(player.Play(ToPackMenu + "click PackStart; wait 3.5; show StartChose; click ChoseBack; click PackFunny; wait 5; show FunnyChose; "
			+ "click ChoseBack; click PackMagic; wait 5; show MagicChose; click ChoseBack; click PackSecret; wait 3; show SecretChose; click ChoseBack; show Modules"));
		Assert.Contains("Star1 [star_gold] | Star2 [star_gold] | Star3 [star_gold] | Lock [lock] hidden | Number \"1\"", output);
		Assert.Contains("Star3 [star_grey] | Lock [lock] hidden | Number \"2\"", output);
		Assert.Contains("Star3 [star_grey] | Lock [lock] | Number \"3\"", output);
		foreach (var (pack, color, buttons) in new[] { ("StartChose", "green", 10), ("FunnyChose", "orange", 15), ("MagicChose", "blue", 15), ("SecretChose", "pink", 8) }) {
			// Each pack's grid is the text after its name up to the next ChoseBack, so one pack's
			// buttons are never counted with another's.
			var grid = output.Split(pack)[1].Split(" | Chose")[0];
			Assert.Equal(buttons, grid.Split("btn_level(Clone) [" + color + "]").Length - 1);
			Assert.Contains($"Number \"{buttons}\"", grid);
		}
	}

	[Fact]
	public void LockedLevelCostsAKeyThenOpens() {
		// One key: the first level panel is closed with KeyBack without paying, then level 2 is
		// bought, leaving 0 keys and gradegreen2 at 1.
		var player = new Player(Returning + "keyNumber=1");
		var output = player.Play(ToPackMenu + "click PackStart; wait 3.5; click btn_level(Clone)#3; show KeyOpen; click KeyBack; show KeyOpen; "
			+ "click btn_level(Clone)#2; click KeySure; wait 1.2; show Level(Clone)");
		Assert.Contains("KeySure [keysure]", output);
		Assert.Contains("nothing live is named KeyOpen", output);
		Assert.Contains("green/green2\nLevel(Clone)", output);
		Assert.Equal("1", player.Saved("gradegreen2"));
		Assert.Equal("0", player.Saved("keyNumber"));
	}

	[Fact]
	public void PlayFiresTheVolleyScoresAndEnds() {
		// The touch puts the hand circle at 0,-1.8; the hits then send pieces to the booster,
		// star, cup and other targets.
		var output = new Player(Returning).Play(ToLevel(1) + "touch 320 300; show HandCircle; release; wait 1.5; show Shooter; "
			+ "hit fastener(Clone)#1 Booster; hit fastener(Clone)#1 Star; show Score; hit fastener(Clone)#1 Cup; show Cup; "
			+ "hit fastener(Clone)#2 RedSquare; show Shooter; hit fastener(Clone)#2 Cup; hit fastener(Clone)#3 Cup; hit fastener(Clone)#4 OutSpace; wait 4; show End");
		Assert.Contains("HandCircle [handCircle] @0,-1.8", output);
		// The first Shooter shows all five pieces after the volley, and the second shows four
		// after the hits.
		Assert.Equal(new[] { 5, 4 }, Pieces(output));
		Assert.Contains("\nenter\n", output);
		Assert.Contains("Score \"10\"", output);
		Assert.Contains("Cup \"2\"", output);
		Assert.Contains("end\n", output);
		Assert.Contains("Passed [passed]", output);
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeReplayOrLeave() {
		// The counts 1, 5, 0 are the three Shooter shows in turn: one piece after two paused
		// seconds, five once play resumes, none after replay.
		var output = new Player(Returning).Play(ToLevel(1) + "touch 320 300; release; wait 0.3; click Pause; wait 2; show Shooter; "
			+ "click PauseContinue; wait 1.5; show Shooter; click Pause; click PauseReplay; wait 1.2; show Shooter; show Score; click Pause; click PauseBack; wait 1.2; show Enter");
		Assert.Equal(new[] { 1, 5, 0 }, Pieces(output));
		Assert.Contains("Title [title]", output);
	}

	[Fact]
	public void PassedEndRatesStarsSavesRecordAndGoesOn() {
		var player = new Player(Returning);
		// Pass(3) gives three stars and a score of 33; EndNext then moves to level 2, as the pause
		// menu's PauseNum shows.
		var output = player.Play(ToLevel(1) + Pass(3) + "show End; click EndNext; wait 1.2; click Pause; show PauseMenu");
		var flat = Flat(output);
		Assert.Contains("EndStar1 [star_gold] | EndStar2 [star_gold] | EndStar3 [star_gold] | Perfect | ScoreGet \"33\" | ScoreRecord \"33\"", flat);
		Assert.Equal("33", player.Saved("recordgreen1"));
		Assert.Equal("4", player.Saved("gradegreen1"));
		Assert.Equal("1", player.Saved("gradegreen2"));
		Assert.Contains("PauseColor \"1\" | PauseNum \"2\"", flat);
	}

	[Fact]
	public void FailedEndKeySkipOpensTheNextLevel() {
		// Level 2 is failed, the skip panel is opened and closed once, then the one key is spent
		// to skip to level 3, which stays open afterwards.
		var player = new Player(Returning + "keyNumber=1 gradegreen1=4 gradegreen2=1");
		var output = player.Play(ToLevel(2) + Fail + "show End; click EndQuickPass; click EndQuitQuickPass; show QuickPass; click EndQuickPass; click EndKey; wait 1.2; "
			+ "click Pause; show PauseNum; click PauseBack; wait 1.2; " + ToPackMenu + "click PackStart; wait 3.5; show btn_level(Clone)#3");
		Assert.Contains("Failed [failed]", output);
		Assert.Contains("nothing live is named QuickPass", output);
		Assert.Contains("PauseNum \"3\"", output);
		Assert.Contains("Lock [lock] hidden | Number \"3\"", Flat(output));
		Assert.Equal("0", player.Saved("keyNumber"));
	}

	[Fact]
	public void BackKeyQuits() {
		// Escape quits before the title is shown.
		Assert.DoesNotContain("Title", new Player(Returning).Play("key escape; show"));
	}
}
