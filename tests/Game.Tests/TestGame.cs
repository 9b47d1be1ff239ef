using form;
using host;
using kairo.unity.form;
using kairo.unity.ui;
using main;

// Starts the game the way the host does, in a fresh save folder unless one is given.
static class TestGame
{
	public static Host host_;

	public static string NewSaveDir()
	{
		return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "onsen" + System.Guid.NewGuid().ToString("N"));
	}

	public static Host Boot(string saveDir = null)
	{
		System.Environment.SetEnvironmentVariable("GAME_SAVE_DIR", saveDir ?? NewSaveDir());
		host_ = Host.Start();
		for (int i = 0; i < 600 && !host_.Ended && !(Top() is SubForm); i++)
			host_.Frames(1);
		host_.Frames(5);
		return host_;
	}

	// Boots and returns what the frames printed (the native error dialog prints its text).
	public static string BootPrinting(string saveDir = null)
	{
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter printed = new System.IO.StringWriter();
		System.Console.SetOut(printed);
		try
		{
			Boot(saveDir);
		}
		finally
		{
			System.Console.SetOut(console);
		}
		return printed.ToString();
	}

	// Boots, then makes a new game directly (the form stack stays on the title).
	public static AppData DirectNewGame()
	{
		Boot();
		AppData.GetInstance().NewGame();
		return AppData.GetInstance();
	}

	// A new game started from the title's menu (最初から), on its first game frame.
	public static AppData NewGame(string saveDir = null)
	{
		Boot(saveDir);
		Keys("down", "input");
		return AppData.GetInstance();
	}

	public static FormBase Top()
	{
		return FormManager.GetInstance().GetTopForm();
	}

	public static void Keys(params string[] keys)
	{
		foreach (string k in keys)
			host_.Command("key " + k);
	}

	// Confirms the talks and notices above the game form until the game form is on top.
	public static void CloseTalks()
	{
		for (int i = 0; i < 40 && Top() != AppData.GetInstance().frmGame_; i++)
			Keys("input");
	}

	// Confirms the talks and notices on top (a first visit of a screen may show one).
	public static void Talks()
	{
		for (int i = 0; i < 20 && Top() is SubForm s && (s.type_ == SubForm.TYPE_TALK || s.type_ == SubForm.TYPE_EVENT || s.type_ == SubForm.TYPE_NEWS); i++)
			Keys("input");
	}

	// Runs the clock from the month's last moments into the next month, confirming the talks on the way.
	public static void TurnMonth(AppData a)
	{
		int month = a.save_.ints[AppData.SAVEI_MONTH];
		a.save_.ints[AppData.SAVEI_WEEK] = 3;
		a.save_.ints[AppData.SAVEI_TIME] = 86400 - AppData.FRAME_TIME * 4;
		for (int i = 0; i < 30 && a.save_.ints[AppData.SAVEI_MONTH] == month; i++)
		{
			CloseTalks();
			host_.Frames(1);
		}
	}

	// True when the screen draws the value on the row of the label (the rank is drawn before its 位).
	public static bool ShowsOnRow(string label, string value)
	{
		string[] lines = host_.Screen().Split('\n');
		string held = System.Array.Find(lines, l => l.EndsWith(" " + label));
		string y = held.Split(' ')[0].Split(',')[1];
		return System.Array.Exists(lines, l => l != held && l.Split(' ')[0].EndsWith("," + y) && l.EndsWith(" " + value));
	}

	// Puts the game's cursor on a cell.
	public static void PointAt(int xi, int yi)
	{
		AppData a = AppData.GetInstance();
		int[] c = a.GetCellCenter(xi, yi);
		a.frmGame_.SetCursor(c[0], c[1]);
	}

	// Builds the model at a cell the build mode allows and lets its construction finish.
	public static int[] Build(AppData a, int model)
	{
		a.frmGame_.BuildMode(model);
		int[] c = Buildable(model);
		PointAt(c[0], c[1]);
		Keys("input", "soft2");
		host_.Frames(80);
		CloseTalks();
		return c;
	}

	// A lot cell where the model can be built, as the build mode would allow it.
	public static int[] Buildable(int model)
	{
		game.Map m = AppData.GetInstance().map_;
		for (int y = m.lotTop_; y < m.lotBottom_; y++)
			for (int x = m.lotLeft_; x < m.lotRight_; x++)
				if (AppData.GetInstance().frmGame_.IsBuildPossible(model, x, y))
					return new[] { x, y };
		return null;
	}
}
