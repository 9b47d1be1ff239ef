/*
 * Unit tests on AppData without a booted game: the displayed clock, seasons, report sums, the
 * lodging log, small numeric helpers and the system save in a record store. The store tests first
 * call NewStore, which points GAME_SAVE_DIR at a fresh temp folder, then CreateSystemStore, so
 * each of them starts with an empty store.
 */
using System;
using System.IO;
using kairo.unity.io;
using main;
using Xunit;

public class CoreTests
{
	/// <summary>
	/// An AppData with only a default save Property, enough for the methods that read save_.
	/// </summary>
	static AppData NewSave()
	{
		AppData app = new AppData();
		app.save_ = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
		return app;
	}

	[Fact]
	public void GetTimeFoldsTheWeekIntoOneDisplayedDay()
	{
		AppData app = NewSave();
		app.save_.ints[AppData.SAVEI_WEEK] = 3;
		app.save_.ints[AppData.SAVEI_TIME] = 43200;
		// week 3 at raw noon = 21:00 displayed
		Assert.Equal(21 * 3600, app.GetTime());
		// 21:00 and 3:00 count as night, noon does not.
		Assert.True(app.CheckNightTime());
		Assert.False(app.CheckNightTime(12 * 3600));
		Assert.True(app.CheckNightTime(3 * 3600));
	}

	[Fact]
	public void SeasonOfEachMonth()
	{
		AppData app = new AppData();
		int[] seasons = new int[12];
		for (int m = 0; m < 12; m++)
			seasons[m] = app.GetSeason(m);
		// Months are 0-based: months 0, 1 and 11 are season 3, then each run of three months from
		// month 2 shares a season.
		Assert.Equal(new[] { 3, 3, 0, 0, 0, 1, 1, 1, 2, 2, 2, 3 }, seasons);
	}

	[Fact]
	public void AddReportAddsToMonthAndYear()
	{
		AppData app = new AppData();
		// 500 and 250 add up to 750 in both the month and the year terms; the incoming column
		// stays 0.
		app.AddReport(AppData.REPORTTYPE_OUT, AppData.REPORT_BUILD, 500);
		app.AddReport(AppData.REPORTTYPE_OUT, AppData.REPORT_BUILD, 250);
		Assert.Equal(750, app.recordReports_[AppData.REPORTTERM_MONTH][AppData.REPORTTYPE_OUT][AppData.REPORT_BUILD]);
		Assert.Equal(750, app.recordReports_[AppData.REPORTTERM_YEAR][AppData.REPORTTYPE_OUT][AppData.REPORT_BUILD]);
		Assert.Equal(0, app.recordReports_[AppData.REPORTTERM_YEAR][AppData.REPORTTYPE_IN][AppData.REPORT_BUILD]);
	}

	[Fact]
	public void LodgingLogIsNewestFirstAndCapped()
	{
		AppData app = NewSave();
		// 57600 raw seconds in week 0 show as 4:00, and the log keeps that time in minutes: 240.
		app.save_.ints[AppData.SAVEI_TIME] = 4 * 3600 * 4;
		// LOGMAX + 1 entries with chara 0 to LOGMAX: the log keeps LOGMAX of them, newest first,
		// so chara LOGMAX leads and chara 0 is dropped, leaving chara 1 last.
		for (int i = 0; i <= AppData.LOGMAX; i++)
			app.AddLodgingLog(i, AppData.LOGTYPE_CHECKIN, 0);
		Assert.Equal(AppData.LOGMAX, app.lodgingLog_.Size());
		int[] newest = (int[])app.lodgingLog_.ElementAt(0);
		Assert.Equal(AppData.LOGMAX, newest[AppData.LOG_CHARA]);
		Assert.Equal(4 * 60, newest[AppData.LOG_TIME]);
		Assert.Equal(1, ((int[])app.lodgingLog_.LastElement())[AppData.LOG_CHARA]);
	}

	[Fact]
	public void HelpersHandleEmptyAndReversedRanges()
	{
		// A bound of 0 or below gives 0, Clamp with max under min gives 0 here, and a negative
		// number keeps its sign before the grouped digits.
		Assert.Equal(0, AppData.Random(0));
		Assert.Equal(0, AppData.Random(-3));
		Assert.Equal(0, AppData.Clamp(5, 0, -2));
		Assert.Equal("-1,234,567", AppData.CommaSeparate(-1234567));
	}

	static void NewStore()
	{
		// A new folder name for each call, so store tests do not see each other's records.
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(Path.GetTempPath(), "h4core" + Guid.NewGuid().ToString("N")));
	}

	static void CreateSystemStore()
	{
		// The store, then the system store with one record followed by four more, the shape that
		// SaveSystem and the slot records are written into.
		RecordStore.CreateRecordStore();
		RecordStore rs = RecordStore.OpenRecordStore(AppData.RS_SYSTEM);
		rs.AddRecord(2048);
		for (int i = 0; i < 4; i++)
			rs.AddRecord(100352);
		rs.CloseRecordStore();
	}

	[Fact]
	public void SystemSaveRoundTrip()
	{
		NewStore();
		// Before any store exists, LoadSystem returns false.
		Assert.False(new AppData().LoadSystem());
		CreateSystemStore();
		AppData app = new AppData();
		app.InitSystemSaveData();
		Assert.Equal(AppData.REGIST_WAIT, app.sysSave_.ints[AppData.SYSSAVEI_REGIST_WAIT]);
		app.sysSave_.ints[AppData.SYSSAVEI_HIGH_SCORE] = 4321;
		app.sysSave_.strs[AppData.SYSSAVES_AUTO2_NAME] = "宿";
		app.SaveSystem();
		AppData loaded = new AppData();
		Assert.True(loaded.LoadSystem());
		Assert.Equal(4321, loaded.sysSave_.ints[AppData.SYSSAVEI_HIGH_SCORE]);
		// A slot that was never saved reads back as -1.
		Assert.Equal(-1, loaded.sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE]);
		Assert.Equal("宿", loaded.sysSave_.strs[AppData.SYSSAVES_AUTO2_NAME]);
	}

	[Fact]
	public void DeleteGameClearsTheSummaryAndTheRecord()
	{
		NewStore();
		CreateSystemStore();
		AppData app = new AppData();
		app.InitSystemSaveData();
		app.sysSave_.ints[AppData.SYSSAVEI_SAVE2_DATE] = 10203;
		app.sysSave_.strs[AppData.SYSSAVES_SAVE2_NAME] = "宿";
		app.sysSave_.strs[AppData.SYSSAVES_SAVE2_MONEY] = "100";
		RecordStore.WriteRecord(AppData.RS_SYSTEM, AppData.RSSYS_SAVE2, NewSave().save_.Save());
		// Index 1 is the second slot, whose summary fields are SAVE2.
		app.DeleteGame(1);
		Assert.Equal(-1, app.sysSave_.ints[AppData.SYSSAVEI_SAVE2_DATE]);
		Assert.Equal("", app.sysSave_.strs[AppData.SYSSAVES_SAVE2_NAME]);
		Assert.Equal("", app.sysSave_.strs[AppData.SYSSAVES_SAVE2_MONEY]);
		// The slot's record is cleared as well, so it no longer loads, and the cleared summary is
		// saved, as the fresh load shows.
		Assert.False(app.LoadGame(1));
		AppData loaded = new AppData();
		loaded.LoadSystem();
		Assert.Equal(-1, loaded.sysSave_.ints[AppData.SYSSAVEI_SAVE2_DATE]);
	}
}
