/*
 * Tests the event script engine: opening talks, term checks, waits and hour delays, item commands,
 * and saving the delay queue. In script text ';' separates commands and ',' separates numbers, and
 * EventData.ParseScript turns it into int rows. NewGame keeps the host in host_ for later frames.
 * CloseForms pops whatever sits above the game form, and each pop may resume a waiting script.
 */
using data;
using form;
using game;
using host;
using java.io;
using kairo.unity.form;
using kairo.unity.ui;
using main;
using Xunit;

public class ScriptTests
{
	static Host host_;

	// A new game on its first frames, with the opening talk on top.
	static AppData NewGame()
	{
		AppData a = TestGame.NewGame();
		host_ = TestGame.host_;
		return a;
	}

	static FormBase Top() { return TestGame.Top(); }

	// Closes the forms above the game form one by one (each close may resume a script).
	static int CloseForms(AppData a)
	{
		int closed = 0;
		// Stops after 20 pops so a script that keeps opening forms cannot hang; callers compare
		// the count returned.
		while (Top() != a.frmGame_ && closed < 20) {
			((MyFormBase)Top()).Pop();
			host_.Frames(1);
			closed++;
		}
		return closed;
	}

	[Fact]
	public void OpeningTalksPlayInOrderOnceByTheWaitress()
	{
		AppData a = NewGame();
		SubForm talk = Top() as SubForm;
		Assert.NotNull(talk);
		Assert.Equal(SubForm.TYPE_TALK, talk.type_);
		Assert.Equal(AppData.CHARA_WAITRESS, talk.humanCharaIndex_);
		Assert.Equal(1, talk.delayEvent_.line_);
		Assert.True(a.CheckAlreadyEvent(0));
		// Three pops clear the opening talks.
		Assert.Equal(3, CloseForms(a));
		host_.Frames(5);
		Assert.Same(a.frmGame_, Top());
	}

	[Fact]
	public void TermsNeedEveryConditionAndEmptyTermsNeverHold()
	{
		AppData a = NewGame();
		// Two terms, on money and on total lodging customers.
		int[][] terms = EventData.ParseScript("104,1500000;107,30");
		a.save_.lngs[AppData.SAVEL_MONEY] = 2000000;
		a.save_.ints[AppData.SAVEI_TOTAL_LODGING_CUSTOMERS] = 29;
		// 29 customers fail even though money passes, so every term must hold; 30 meets it.
		Assert.False(a.CheckTermScript(terms));
		a.save_.ints[AppData.SAVEI_TOTAL_LODGING_CUSTOMERS] = 30;
		Assert.True(a.CheckTermScript(terms));
		// An empty script gives no terms, and that counts as false.
		Assert.False(a.CheckTermScript(EventData.ParseScript("")));
	}

	[Fact]
	public void WaitResumesTheScriptAfterItsFrames()
	{
		AppData a = NewGame();
		CloseForms(a);
		long money = a.save_.lngs[AppData.SAVEL_MONEY];
		// A 3-frame wait and then a money add of 1000; the rest of the script waits as one delay
		// event.
		a.ExecuteScript(EventData.ParseScript("5,3;3,1000"), true, null, null, 0);
		Assert.Equal(1, a.delayEvents_.Size());
		host_.Frames(1);
		Assert.Equal(money, a.save_.lngs[AppData.SAVEL_MONEY]);
		// After four frames in all the delay has run and the money has been added.
		host_.Frames(3);
		Assert.Equal(0, a.delayEvents_.Size());
		Assert.Equal(money + 1000, a.save_.lngs[AppData.SAVEL_MONEY]);
	}

	[Fact]
	public void ItemCommandAddsToStock()
	{
		AppData a = NewGame();
		int item = System.Array.FindIndex(a.itemData_, d => d != null);
		int n = a.stock_[item];
		// A raw command row: 6, the item id, and the count.
		a.ExecuteScript(new int[] { 6, item, 2 }, false, null, null);
		Assert.Equal(n + 2, a.stock_[item]);
	}

	[Fact]
	public void DelayEventsKeepTheirScriptThroughASave()
	{
		AppData a = NewGame();
		int[][] finish = a.investData_[0].finishScript_;
		int[][] other = EventData.ParseScript("5,1;3,5");
		// A delay id maps back to the very same script object for scripts the app knows.
		Assert.Same(a.eventData_[AppData.EVENT_EXPL_BUILD].script_, a.GetDelayScript(a.GetDelayId(a.eventData_[AppData.EVENT_EXPL_BUILD].script_)));
		// A delay event for an investment's finish script, with wait, ride character, string args
		// and int args to carry through the round trip.
		a.delayEvents_.AddElement(new DelayEvent(a.GetDelayId(finish), 0, 50, -1, 3, "x\ty", new int[] { 7 }));
		// A queued script and an executed event add more state to save.
		a.ExecuteScript(other, true, null, null, 0);
		a.ExecEvent(AppData.EVENT_GW, null, null);
		ByteArrayOutputStream os = new ByteArrayOutputStream();
		a.SerializeScript(os);
		// NewGameScript resets the script state, so what follows comes only from the bytes.
		a.NewGameScript();
		a.DeserializeScript(new ByteArrayInputStream(os.ToByteArray()));
		Assert.True(a.CheckAlreadyEvent(AppData.EVENT_GW));
		Assert.False(a.CheckAlreadyEvent(AppData.EVENT_ED_START));
		DelayEvent e = (DelayEvent)a.delayEvents_.ElementAt(0);
		// A known script comes back as the same object, while the parsed one only comes back with
		// equal content.
		Assert.Same(finish, a.GetDelayScript(e.delayId_));
		Assert.Equal(new object[] { 50, 3, "x\ty", 7 }, new object[] { e.wait_, e.rideChara_, e.args_, e.argi_[0] });
		Assert.Equal(other, a.GetDelayScript(((DelayEvent)a.delayEvents_.ElementAt(1)).delayId_));
	}

	// Displayed 17:00 on the first month: the first evening's talk (event 31) is due.
	static void Evening(AppData a)
	{
		a.save_.ints[AppData.SAVEI_WEEK] = 2;
		a.save_.ints[AppData.SAVEI_TIME] = 72000;
		host_.Frames(2);
	}

	[Fact]
	public void AnEventWhoseTermsHoldRunsOnceAndNotAgainAfterASaveAndLoad()
	{
		AppData a = NewGame();
		CloseForms(a);
		Evening(a);
		// Event 31 has run and opened one talk.
		Assert.True(a.CheckAlreadyEvent(31));
		Assert.Equal(1, CloseForms(a));
		a.SaveGame(0);
		Assert.True(a.LoadGame(0));
		// The game form is made current again before the clock is set.
		FormManager.GetInstance().ChangeCurrentForm(a.frmGame_);
		Evening(a);
		// No talk opens the second time, because the event is already marked as run.
		Assert.Same(a.frmGame_, Top());
	}

	[Fact]
	public void ADelayedScriptWaitsForItsHour()
	{
		AppData a = NewGame();
		CloseForms(a);
		long money = a.save_.lngs[AppData.SAVEL_MONEY];
		// The third value, 20, is the hour the delay waits for.
		a.ExecuteScript(EventData.ParseScript("5,1,20;3,1000"), true, null, null, 0);
		host_.Frames(3);
		Assert.Equal(money, a.save_.lngs[AppData.SAVEL_MONEY]);
		a.save_.ints[AppData.SAVEI_WEEK] = 3;
		// Week 3, one frame step before 20:00, on the same scheme as Morning and Evening.
		a.save_.ints[AppData.SAVEI_TIME] = 20 * 3600 * AppData.ONE_DAY_WEEK - 3 * 86400 - AppData.FRAME_TIME;
		host_.Frames(3);
		// Any forms opened on the way are closed before the money is checked.
		CloseForms(a);
		host_.Frames(3);
		Assert.Equal(money + 1000, a.save_.lngs[AppData.SAVEL_MONEY]);
	}
}
