/*
 * Draws one of many sub-window layouts, chosen by type_, into the Graphics passed in: guide-book
 * results and vote lists, an arriving invited customer, item, investment, upkeep, guide-book,
 * facility, lodging, scenery-ranking and dictionary screens, and the prize ceremony; any other
 * type falls through to DrawBuildInfoAndNotes. Each branch asks DrawWindow for an int[] of box
 * edges (read with the WNDRET_BOX_* indices), then lays rows out downward by advancing y and
 * registers tap areas with GameView.AddTouch. Paging and selection come from shared fields such as
 * page_, select_, scrollValue_, list1_, list2_, ary1_ and value1_. Drawing is not read-only: some
 * branches advance animation counters or increment list2_ entries each time they run.
 */
using System;
using java.lang;
using java.util;
using kairo.unity.surface;
using kairo.unity.ui;
using surface;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Runs once per frame, and the branches are mutually exclusive on type_. Two of them
        /// (invited customer and prize) return without drawing anything unless this form is the top
        /// form.
        /// </summary>
        private void DrawGuideBooksAndLists(Graphics g)
        {
        if(type_ == TYPE_GUIDE_BOOK)
        {
            //何ページ目
            int[] ret = DrawWindow(g,main.AppData.WINDOW22_WIDTH,main.AppData.WINDOW22_HEIGHT, MyFormBase.LT("<0>　<1>月号",guideBook_.name_+"\t"+(apdat_.save_.ints[main.AppData.SAVEI_MONTH]+1)),  8,8,21,0,WNDFLAG_BOX);
            // The scroll bar is drawn with a total of 2 and 1 visible, matching the two views
            // chosen by select_ below. It appears only after the result is announced (prizeState_
            // 1) and outside explanation mode.
            if(prizeState_ == 1 && !guideBookExplain_)
            {
            DrawScroll(g,ret,2,1,0,131072);
            }
            // Rows start 18 pixels below the box top; x2 is a fixed column where the label texts
            // begin.
            int x = ret[WNDRET_BOX_LEFT] + 10;
            int y = ret[WNDRET_BOX_TOP] + 7;
            y += 18;
            int x2 = 15+99;

            // select_ 0 shows the score summary; any other value shows the top voters.
            if(select_ == 0)
            {
//きれいに
g.SetColor(Graphics.GetColorOfRGB(255,255,255));
// The player name is drawn centred at x 120, 5 pixels above the first row.
g.DrawStringBold(apdat_.save_.strs[main.AppData.SAVES_NAME],120,y-5,Graphics.GetColorOfRGB(60,200,100),2);

            y+=4;

	apdat_.resCom_.DrawSeb(g,x+(x2-10-x)/2,y+96,main.AppData.RESCOM_SEB_HOTEL,0);

	// Two character sprites react to the result. Before the result (prizeState_ 0) they use static
	// frames 0 and 3. When the last score is lower than the current points they animate: the first
	// toggles between frames 1 and 2 every 2 frames, the second between 4 and 5 every 14 frames.
	// At frame_ 5, for example, that gives frames 1 and 4. Otherwise they return to the static
	// frames.
	if(prizeState_ == 0){
apdat_.resCom_.DrawSeb(g,x+30,y+94,main.AppData.RESCOM_SEB_CHARA,0);
apdat_.resCom_.DrawSeb(g,x+48,y+94,main.AppData.RESCOM_SEB_CHARA,3);
	}else if(guideBook_.lastScore_ < guideBook_.points_){
		apdat_.resCom_.DrawSeb(g,x+30,y+94,main.AppData.RESCOM_SEB_CHARA,1+(frame_/2%2));
		apdat_.resCom_.DrawSeb(g,x+48,y+94,main.AppData.RESCOM_SEB_CHARA,4+(frame_/14%2));
	}else{
		apdat_.resCom_.DrawSeb(g,x+30,y+94,main.AppData.RESCOM_SEB_CHARA,0);
		apdat_.resCom_.DrawSeb(g,x+48,y+94,main.AppData.RESCOM_SEB_CHARA,3);
	}

	                y+=24;


	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	g.DrawString("総合順位",x2,y);
	// The ranking number and its effect are drawn only once the result is known.
	if(prizeState_ == 1){
		String r = JString.ValueOf(guideBook_.ranking_);

// The effect is shifted 5 pixels left for each digit after the first so it sits beside the number.
// A ranking of 12 gives rx = right - 10 - 14 - 4 - 5 = right - 33.
int rx = ret[WNDRET_BOX_RIGHT] - 10 - 14 - 4 - (StringEx.Length(r)-1) * 5;//gifじゃないし

// The effect frame is frame_*2 capped at the last frame index, so it plays through once at double
// speed and then holds its final frame.
apdat_.resCom_.DrawSeb(g,rx,y+4,main.AppData.RESCOM_SEB_BUILD_EFFECT,main.AppData.ClampMax(frame_*2,apdat_.resCom_.seb[main.AppData.RESCOM_SEB_BUILD_EFFECT].GetMaxFrame()-1));

        apdat_.DrawNumImage(g,main.AppData.RESCOM_SEB_NUM9,r,ret[WNDRET_BOX_RIGHT] - 10 - 14,y,0,4);
	}

	g.SetColor(Graphics.GetColorOfRGB(30,30,30));
	g.DrawString("位",ret[WNDRET_BOX_RIGHT] - 10,y,4);

	y+=16;

	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	g.DrawString("前回",x2+24,y);
	g.SetColor(Graphics.GetColorOfRGB(64,64,64));
// lastRanking_ -1 means there is no previous ranking and shows "--". Any other value is drawn with
// the ditto mark appended.
g.DrawString(guideBook_.lastRanking_==-1?"--":guideBook_.lastRanking_+"〃",ret[WNDRET_BOX_RIGHT]-10,y,4);
	y+=20;

	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	g.DrawString("獲得点数",x2,y);
	g.SetColor(Graphics.GetColorOfRGB(30,30,30));
	g.DrawString("点",ret[WNDRET_BOX_RIGHT]-10,y,4);

	        // The score is value1_ divided by 100 with integer division, so 12345 is drawn as 123.
	        apdat_.DrawNumImage(g,main.AppData.RESCOM_SEB_NUM11,JString.ValueOf(value1_/100),ret[WNDRET_BOX_RIGHT] - 10 - 13,y+1,0,4);

	y+=16;

	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	g.DrawString("前回",x2+24,y);
	g.SetColor(Graphics.GetColorOfRGB(64,64,64));
        g.DrawString(guideBook_.lastScore_==-1?"--":guideBook_.lastScore_+"〃",ret[WNDRET_BOX_RIGHT]-10,y,4);

	y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
	    // The confirm command and its tap area (id 2) exist only in the same state that shows the
	    // scroll bar. In explanation mode the screen has no button.
	    if(prizeState_ == 1  && !guideBookExplain_)
	    {
		    g.SetColor(Graphics.GetColorOfRGB(0,0,0));
	    int[] xywh =    DrawCommand(g,"了解",120,y,2,true,10,true);
	    GameView.AddTouch(g,2,xywh[0],xywh[1],xywh[2],xywh[3]);
	    }
            }else
            {//くちこみ
	// Shows at most three votes, fewer if votes_ holds fewer. Each vote is an Object[]: a visit
	// string at VOTE_VISIT and an int[] at VOTE_INTARY that holds the character index and the
	// points.
	y = ret[WNDRET_BOX_TOP] + 7 + 4 + 4;
	for(int i=0;i<guideBook_.votes_.Size() && i<3;i++)
	{
		Object[] vote = (Object[]) guideBook_.votes_.ElementAt(i);
		String time = (String) vote[data.GuideBookData.VOTE_VISIT];
		int[] voteInts = (int[]) vote[data.GuideBookData.VOTE_INTARY];
		data.Character customer = apdat_.characters_[voteInts[data.GuideBookData.VOTEINT_CHARA]];

g.SetColor(Graphics.GetColorOfRGB(60,100,200));
g.DrawString(MyFormBase.LT("<0>位",i+1),x,y+8+1);

	// Clipping to a 28-pixel band keeps the standing customer sprite from spilling into the next
	// vote's row.
	g.SetClip(0,y,240,28);
	apdat_.DrawHuman(g,x+37,y+16+12,main.AppData.RESBODY_STAND_D,0,game.Human.TYPE_CUSTOMER,customer);
	g.ClearClip();

g.SetColor(Graphics.GetColorOfRGB(30,30,30));
g.DrawString2(LF("10,,+1"),LT("",time),x+56,y);
// Each vote takes two text lines, 16 + 28 = 44 pixels, before the next entry starts.
y+=16;
	g.SetColor(Graphics.GetColorOfRGB(30,30,30));
g.DrawString2(LF("10,,+1"),LT("<co=3c64c8><0></co>が<co=3c64c8><1>P</co>投票",customer.name_+"\t"+voteInts[data.GuideBookData.VOTEINT_POINT]),x+56,y);
y+=16+12;
	}

	y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	g.DrawString("高得点の投票者TOP3",120,y,2);
            }
        }else
        if(type_ == TYPE_COME_INVITE_CUSTOMER)
        {
                    //タッチさせるべきではない
                    if(!apdat_.IsTopForm(this))return;

		// The invited-customer notice uses the investment's name as the window title and an event
		// resource chosen by the current page_.
		int[] ret = DrawWindow(g,main.AppData.WINDOW26_WIDTH,main.AppData.WINDOW26_HEIGHT,invest_.name_,8,8,8,80,WNDFLAG_BOX);
		int y = ret[WNDRET_BOX_TOP];
		int eventId = eventIds_[page_];

		y = ret[WNDRET_BOX_TOP] + 79;


		y = ret[WNDRET_BOX_TOP] + 1;
		// The background animation frame is drawn and then advanced modulo its frame count. It
		// therefore wraps, and it moves one frame per draw call rather than per elapsed time.
		resEvents_[eventId].seb[RESHAPPY_SEB_BG].DrawFrame(g,30,y+2,resEvents_[eventId].img,loopFrame_,-1);
		loopFrame_ = (loopFrame_ + 1) % resEvents_[eventId].seb[RESHAPPY_SEB_BG].GetMaxFrame();
		y+= 80;
		// The arriving customer walks using loopCounter_ modulo the walk animation length.
		apdat_.DrawHuman(g,140,y,main.AppData.RESBODY_WALK_D,loopCounter_ % apdat_.resBody_.seb[main.AppData.RESBODY_WALK_D].GetMaxFrame(),game.Human.TYPE_CUSTOMER,chara_);
		int mode = main.AppData.RESBODY_BOW_R;
		// The waitress alternates on a 32-count cycle: she stands for counts 0–15 and bows for
		// 16–31, with the frame taken modulo the chosen pose's length.
		if(loopCounter_ % 32 < 16)mode = main.AppData.RESBODY_STAND_R;
		apdat_.DrawHuman(g,100,y,mode,loopCounter_ % apdat_.resBody_.seb[mode].GetMaxFrame(),game.Human.TYPE_CUSTOMER,apdat_.characters_[main.AppData.CHARA_WAITRESS]);

		apdat_.DrawFukidashi(g,140,y-30,main.AppData.FUKIDASHI_YOROSIKU, loopCounter_, 0);

		y = ret[WNDRET_BOX_BOTTOM] - 34;
		g.SetColor(Graphics.GetColorOfRGB(60,100,200));

		g.DrawString(LT("<0>さんが",chara_.name_),120,y,2);
		g.DrawString("やって来ました",120,y+16,2);

apdat_.resCom_.seb[main.AppData.RESCOM_SEB_PUSH].Draw(g,ret[WNDRET_BOX_RIGHT]-5,ret[WNDRET_BOX_BOTTOM]+4,apdat_.resCom_.img,-1);

// Unlike the list screens, this registers touch id 2 without a rectangle.
GameView.AddTouch(2);
        }else
        if(type_ == TYPE_USE_ITEM)
        {
		int waku_flag = WNDFLAG_BOX;


		// The item list shows list1_, an array of item ids, SHOW_ITEM_H rows at a time starting at
		// scrollValue_.
		int[] ret = DrawWindow(g,main.AppData.WINDOW17_WIDTH,main.AppData.WINDOW17_HEIGHT,"アイテムの一覧",8,24,21,80,waku_flag);
		int x = ret[WNDRET_BOX_LEFT] + 10;
		int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

		DrawScroll(g,ret,list1_.Length,SHOW_ITEM_H,0,131072);


		//アイテム一覧
		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		g.DrawString(chipModel_.name_,x,y);
		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		g.DrawString("所有",ret[WNDRET_BOX_RIGHT] - 10,y,4);

		y = ret[WNDRET_BOX_TOP] + 7;


	// The loop walks only the visible slice and stops early at the list end, so a short list draws
	// fewer rows.
	for(int i=scrollValue_;i<scrollValue_+SHOW_ITEM_H;i++)
    	{
			if(i >= list1_.Length)break;
			int id = list1_[i];
			data.ItemData o = apdat_.itemData_[id];
			// The highlighted row is compared with the absolute index i, not the on-screen
			// position, so select_ stays valid while scrolling.
			if(select_ == i)
			{
				g.SetColor(Graphics.GetColorOfRGB(200,200,255));
				g.FillRect(x-1,y-1,ret[WNDRET_BOX_RIGHT]-10-x+1,14);
			}

			// The tap value is the row index OR'ed with 131072 (bit 17), the same value given to
			// DrawScroll. Row 5, for example, reports 131077, so indices must stay below 131072 to
			// remain distinct.
			GameView.AddTouch(g,11,x-1,y-1,ret[WNDRET_BOX_RIGHT]-10-x+1,14,131072 | i,TouchOption.Create(16));
			g.SetColor(Graphics.GetColorOfRGB(30,30,30));

			// Items with no stock are drawn in grey, and the count column still shows the zero.
			if(apdat_.stock_[o.id_] <= 0){
				g.SetColor(Graphics.GetColorOfRGB(128,128,128));
			}
g.DrawString(o.name_,x+20,y);
g.DrawString(LT("<0>個",apdat_.stock_[o.id_]),ret[WNDRET_BOX_RIGHT] - 10,y,4);
			apdat_.DrawIcon(g,x,y-3,o.icon_);

    	    	if(select_ == i)
    	    apdat_.resCom_.seb[main.AppData.RESCOM_SEB_FINGER_R].Draw(g,x-10,y+6,apdat_.resCom_.img,-1);
	
		y+=16;
	}

	y = ret[WNDRET_BOX_BOTTOM] - 21 - 16;

	g.SetColor(Graphics.GetColorOfRGB(206,187,153));
	g.DrawLine(ret[WNDRET_BOX_LEFT] + 2,y,ret[WNDRET_BOX_RIGHT] - 3,y,1);
	y+=4;
	// selected stays null when select_ is past the list end, for example with an empty list, and
	// then the explanation and use count are skipped.
	data.ItemData selected = null;
	if(select_ < list1_.Length)
	{
		selected = apdat_.itemData_[list1_[select_]];

	}
	if(selected != null)
	{
		TextLayout.Draw(LF("10,,+1"),g,selected.explain_,ret[WNDRET_BOX_LEFT] + 10,y,ret[WNDRET_BOX_RIGHT] - ret[WNDRET_BOX_LEFT] - 20,32,Graphics.GetColorOfRGB(30,30,30),4);

		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		g.DrawString("使用回数",ret[WNDRET_BOX_RIGHT] - 10 - 42,y+16,4);

		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		// The use count is read from the chip model's per-item array, indexed by item id.
		g.DrawString(LT("<0> 回",chipModel_.itemUseNum_[selected.id_]),ret[WNDRET_BOX_RIGHT] - 10,y+16,4);
	}

	x = ret[WNDRET_BOX_LEFT] + 5;
	y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	g.DrawString("決定キーで使用します",120,y,2);

        }else
        if(type_ == TYPE_INVEST_INFO)
        {



		int waku_flag = WNDFLAG_BOX;

		// The left and right arrows are added only when there is more than one plan to page
		// through.
		if(list1_.Length > 1){
			waku_flag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
		}

		int[] ret = DrawWindow(g,main.AppData.WINDOW30_WIDTH,main.AppData.WINDOW30_HEIGHT,"投資計画書 "+(page_+1)+"/"+list1_.Length,8,8,21,80,waku_flag);
		data.InvestData o = apdat_.investData_[list1_[page_]];
		int x = ret[WNDRET_BOX_LEFT] + 10;
		int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

		y = ret[WNDRET_BOX_TOP] + 7 + 6;
		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		g.DrawString("『 "+o.name_+" 』",120,y,2);
		// While a plan is flagged new, its list2_ entry, indexed by investment id, is incremented
		// on every frame it is shown. list2_ must therefore be as long as the largest id.
		if(o.new_){
		apdat_.resCom_.DrawSeb(g,x-5,y+2-10,main.AppData.RESCOM_SEB_NEW);
		list2_[o.id_]++;
		}
		
		y+= 22;

		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		g.DrawString("概要",x,y);
		y+= 16;
		TextLayout.Draw(g,o.explain_,x,y,ret[WNDRET_BOX_RIGHT] - 10 - x,48,Graphics.GetColorOfRGB(30,30,30),4);

	g.SetColor(Graphics.GetColorOfRGB(30,30,30));
	g.DrawString(apdat_.characters_[o.client_].name_,ret[WNDRET_BOX_RIGHT] - 50,y+48+2,4);
		int x2 = ret[WNDRET_BOX_RIGHT] - 10 - 20;

		int y2 = y+48+12+2;
		data.Character client =	apdat_.characters_[o.client_];

		//NPC
		if(client.talk_ != -1)
		{
	                apdat_.DrawResident(g,x2,y2,main.AppData.RESRESIDENT_SEB_BUSTUP,0,client.talk_);
	                
		}else{
		apdat_.DrawHuman(g,x2,y2,main.AppData.RESBODY_BUSTUP,0,game.Human.TYPE_CUSTOMER,client);
		}

		y = ret[WNDRET_BOX_BOTTOM] - 32 - 4;

		if(o.type_ == data.InvestData.TYPE_NORMAL)
		{
			g.SetColor(Graphics.GetColorOfRGB(60,100,200));
			g.DrawString("期間",x,y);
			String period = "";
			// t is developTimeMax_ divided by 86400. t/4 is shown as months and t%4 as weeks: t =
			// 10 gives 2 months and 2 weeks, t = 8 gives 2 months, t = 3 gives 3 weeks. When t is
			// 0 no branch matches and period stays empty.
			int t = o.developTimeMax_ / 86400;
			if(t/4 > 0 && t%4 > 0){
				period = LT("約 <0>カ月 と <1>週間",(t/4)+"\t"+(t%4));
			}else if(t/4 > 0 && t%4 == 0){
				period = LT("約 <0>カ月",t/4);
			}else if(t/4 == 0 && t%4 > 0){
				period = LT("約 <0>週間",t%4);
			}
			g.SetColor(Graphics.GetColorOfRGB(30,30,30));
			g.DrawString(period,ret[WNDRET_BOX_RIGHT] - 10,y,4);
		}else
		if(o.type_ == data.InvestData.TYPE_INVITE)
		{
			g.SetColor(Graphics.GetColorOfRGB(60,100,200));
			g.DrawString("到着予定",x,y);
			g.SetColor(Graphics.GetColorOfRGB(30,30,30));
			g.DrawString(LT("翌日 AM<0>時から", main.AppData.CHECK_IN_HOUR),ret[WNDRET_BOX_RIGHT] - 10,y,4);
		}

		y += 16;

		// A plan already in development or execution shows a stamp in place of its cost line.
		// Otherwise the cost turns red when the saved money is below it.
		if(o.state_ == data.InvestData.STATE_DEVELOP || o.state_ == data.InvestData.STATE_EXECUTE)
		{
y++;
		apdat_.resCom_.DrawSeb(g,120,y+2,main.AppData.RESCOM_SEB_INVEST);
		}else
		{
		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		g.DrawString("費用",x,y);
		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		if(apdat_.save_.lngs[main.AppData.SAVEL_MONEY] < o.cost_){
			g.SetColor(Graphics.GetColorOfRGB(200,0,0));
		}
		g.DrawString(YEN("円",o.cost_),ret[WNDRET_BOX_RIGHT] - 10,y,4);

		}


		y = ret[WNDRET_BOX_BOTTOM] - 21;
		x = ret[WNDRET_BOX_LEFT] + 5;
		y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
		g.SetColor(Graphics.GetColorOfRGB(0,0,0));
		// The invest command is greyed when the plan is unaffordable or already underway. This
		// only changes the colour: the tap area is still registered in every case.
		if(apdat_.save_.lngs[main.AppData.SAVEL_MONEY] < o.cost_ || o.state_ == data.InvestData.STATE_DEVELOP || o.state_ == data.InvestData.STATE_EXECUTE)
		{
		g.SetColor(Graphics.GetColorOfRGB(128,128,128));		
		}
	int[] xywh =	DrawCommand(g,"投資をする",120,y,2,true,10,true);
	GameView.AddTouch(g,2,xywh[0],xywh[1],xywh[2],xywh[3]);
        }else
        if(type_ == TYPE_UPKEEP)
        {
		int waku_flag = WNDFLAG_BOX;

		int[] ret = DrawWindow(g,main.AppData.WINDOW31_WIDTH,main.AppData.WINDOW31_HEIGHT,"維持費の詳細",8,24,21,80,waku_flag);
		int x = ret[WNDRET_BOX_LEFT] + 10;
		int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

		// Upkeep rows come from ary1_ as int[] entries: chip model id, built count and cost. The
		// -1 passed here and the absence of per-row AddTouch calls leave these rows unselectable.
		DrawScroll(g,ret,ary1_.Size(),SHOW_UPKEEP_H,0,-1);


		//アイテム一覧
		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		g.DrawString("名前",ret[WNDRET_BOX_LEFT] + 10,y);
		g.DrawString("建築",ret[WNDRET_BOX_RIGHT] - 80,y,4);
		g.DrawString("維持費",ret[WNDRET_BOX_RIGHT] - 10,y,4);

		y = ret[WNDRET_BOX_TOP] + 7;


	for(int i=0;i<SHOW_UPKEEP_H;i++)
    	{
		int scrl = scrollValue_+i;
		// Rows past the end are skipped with continue, so the loop always runs SHOW_UPKEEP_H
		// times.
		if(scrl >= ary1_.Size())continue;
		int[] o = (int[]) ary1_.ElementAt(scrl);
			g.SetColor(Graphics.GetColorOfRGB(30,30,30));
			g.DrawString(LF("10,,+1"), apdat_.chipModels_[o[0]].name_,x,y);
			g.SetColor(Graphics.GetColorOfRGB(30,30,30));
			g.DrawString(LF("10,,+1"), ""+o[1],ret[WNDRET_BOX_RIGHT] - 86,y,4);
			g.SetColor(Graphics.GetColorOfRGB(30,30,30));
			g.DrawString(LF("10,,+1"), YEN("円",o[2]),ret[WNDRET_BOX_RIGHT] - 10,y,4);
	
		y+=16;
	}


	x = ret[WNDRET_BOX_LEFT] + 5;
	y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	g.DrawString("合計",ret[WNDRET_BOX_LEFT] + 10,y);

			g.SetColor(Graphics.GetColorOfRGB(0,0,0));
	// The footer totals are value1_ (count) and value2_ (cost). They come from outside this method
	// and are not summed from ary1_ here.
	g.DrawString(""+value1_,ret[WNDRET_BOX_RIGHT] - 86,y,4);
	g.DrawString(YEN("円",value2_),ret[WNDRET_BOX_RIGHT] - 10,y,4);
        }else
        if(type_ == TYPE_GUIDEBOOK_LIST || type_ == TYPE_GUIDEBOOK_ENTRY)
        {
		int waku_flag = WNDFLAG_BOX;

		if(list1_.Length > 1){
			waku_flag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
		}

		// The same layout serves both the browse list and the entry screen. Only the footer
		// differs between them.
		int[] ret = DrawWindow(g,main.AppData.WINDOW32_WIDTH,main.AppData.WINDOW32_HEIGHT,"ガイドブック "+(page_+1)+"/"+list1_.Length,8,24,21,80,waku_flag);
		data.GuideBookData o = apdat_.guideBookData_[list1_[page_]];
		int x = ret[WNDRET_BOX_LEFT] + 10;
		int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		g.DrawString(o.name_,120,y,2);

		y = ret[WNDRET_BOX_TOP] + 7 + 10;
		apdat_.resGuide_.DrawSeb(g,x+5,y-2,main.AppData.RESGUIDE_SEB_GUIDE,o.icon_);

		// A trophy is drawn over the cover when the guide-book's trophy has been acquired,
		// animated by loopCounter_.
		if(o.acquiredTrophy_){
			apdat_.DrawTrophy(g,o,x+5+10,y-2+46,loopCounter_);
		}

		if(o.new_){
		apdat_.resCom_.DrawSeb(g,x+5,y-2,main.AppData.RESCOM_SEB_NEW);
		}

		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		g.DrawString("発行",110,y);
		g.DrawString("掲載",110,y+17);
		g.DrawString("順位",110,y+34);

		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		// When Jp() is false, the circulation is multiplied by ten before formatting.
		if(Jp())
		{
		g.DrawString(LT("<0>万部",o.circulation_),ret[WNDRET_BOX_RIGHT] - 15,y,4);
		}else{
		g.DrawString(LT("<0>万部",o.circulation_*10),ret[WNDRET_BOX_RIGHT] - 15,y,4);
		}
		g.DrawString(LT("<0>店舗",o.hotels_),ret[WNDRET_BOX_RIGHT] - 15,y+17,4);
		String ranking = LT("<0> 位 ",o.ranking_);


		// A ranking of -1 replaces the rank text with the not-listed label and draws it in grey.
		if(o.ranking_ == -1){
		ranking = "未掲載";
		//掲載なし
		g.SetColor(Graphics.GetColorOfRGB(128,128,128));
		}
		g.DrawString(ranking,ret[WNDRET_BOX_RIGHT] - 15,y+34,4);

		y += 50;

		TextLayout.Draw(LF("10,,+1"),g,o.explain_,ret[WNDRET_BOX_LEFT] + 10,y,ret[WNDRET_BOX_RIGHT] - 10 - (ret[WNDRET_BOX_LEFT] + 10),48,Graphics.GetColorOfRGB(30,30,30),6);

	x = ret[WNDRET_BOX_LEFT] + 5;
	y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
	// The entry screen shows a tappable entry command (id 2). The browse screen shows only a
	// status line, and only when entry_ is set.
	if(type_ == TYPE_GUIDEBOOK_ENTRY)
	{
	g.SetColor(Graphics.GetColorOfRGB(0,0,0));
	int[] xywh =	DrawCommand(g,"エントリーする",120,y,2,true,10,true);
	GameView.AddTouch(g,2,xywh[0],xywh[1],xywh[2],xywh[3]);
	}else{
	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	if(o.entry_)
	g.DrawString("現在エントリー中です",120,y,2);
	}
    // Here list2_ is indexed by page_, unlike the investment screen, which indexes it by
    // investment id. It is incremented on every draw.
    list2_[page_]++;
        }else
        if(type_ == TYPE_PRIZE)
        {
                //タッチさせるべきではない
                if(!apdat_.IsTopForm(this))return;

	// The ceremony uses a fixed 200×170 window and box. Every scene sprite is placed relative to
	// pr_y 58, with the floor line at pr_y + 59.
	int[] ret = apdat_.DrawWindow(g,200,170,0,guideBook_.name_+LT("表彰式"));
	apdat_.DrawBox(g,26,54,212,199);
		int eventId = eventIds_[0];

int pr_y = 58;


		// The background switches to frame 1 from the second frame of the GET state onward.
		resEvents_[eventId].DrawSeb(g,29,pr_y,RESPRIZE_SEB_BG,prizeState_==PRIZESTATE_GET && prizeFrame_ >= 1?1:0);
		// In the trophy state, p counts frames after frame 20. The hole frame is clamped to 0–3.
		// The offset h = 60 - (p - 3), floored at 0, raises the plinth and trophy one pixel per
		// frame: p = 0 gives h 63, p = 3 gives 60, and from p = 63 it rests at 0. The clip hides
		// everything below the floor line while it rises.
		if(prizeState_ == PRIZESTATE_TROPHY){
			int p = main.AppData.ClampMin(prizeFrame_-20,0);
			resEvents_[eventId].DrawSeb(g,120,pr_y+59,RESPRIZE_SEB_HOLE,main.AppData.Clamp(p,0,3));
			g.SetClip(0,0,240,pr_y+59);
			int h = main.AppData.ClampMin(60-(p-3),0);
			resEvents_[eventId].DrawSeb(g,120,pr_y+59+h,RESPRIZE_SEB_TROPHY_PLINTH,0);
			apdat_.DrawTrophy(g,guideBook_,120,pr_y+59-8+h,prizeFrame_);
			g.ClearClip();
		}else{
			resEvents_[eventId].DrawSeb(g,120,pr_y+59,RESPRIZE_SEB_TROPHY_PLINTH,0);
			apdat_.DrawTrophy(g,guideBook_,120,pr_y+59-8,prizeFrame_);
		}

		int pose = 0;	
		if(prizeState_ == PRIZESTATE_GET){
			pose = 1;
			// In GET, these two characters use pose 2 for frames 1–8 of each 20-frame cycle and
			// pose 1 otherwise. Outside GET they keep pose 0.
			if(1 <= prizeFrame_ % 20 && prizeFrame_ % 20 < 9){
				pose = 2;
			}
		}
		resEvents_[eventId].DrawSeb(g,38,pr_y+59,RESPRIZE_SEB_CHARA,PRIZECHARA_NAKAI_DARK+pose);
		resEvents_[eventId].DrawSeb(g,53,pr_y+59,RESPRIZE_SEB_CHARA,PRIZECHARA_NAKAI_DARK+pose);

		pose = 0;
		if(prizeState_ == PRIZESTATE_GET){
			// These two characters alternate poses 1 and 2 every two frames during GET.
			pose = 1 + (prizeFrame_ / 2 % 2);
		}
		resEvents_[eventId].DrawSeb(g,68,pr_y+59,RESPRIZE_SEB_CHARA,PRIZECHARA_MINAKO_DARK+pose);
		resEvents_[eventId].DrawSeb(g,163,pr_y+59+1,RESPRIZE_SEB_CHARA,PRIZECHARA_WRITER_DARK+pose);

		pose = 0;	
		if(prizeState_ == PRIZESTATE_GET){
			// This character uses pose 2 only for frames 105–119 of each 120-frame cycle, a short
			// periodic change.
			pose = 1 + (prizeFrame_ % 120 > 104?1:0);
		}
		resEvents_[eventId].DrawSeb(g,172,pr_y+59+2,RESPRIZE_SEB_CHARA,PRIZECHARA_DESK_DARK+pose);

		// The player stands during the trophy reveal and loops the jump animation in every other
		// state.
		if(prizeState_ == PRIZESTATE_TROPHY){
			resEvents_[eventId].DrawSeb(g,97,pr_y+59+2,RESPRIZE_SEB_PLAYER_STAND,0);
			resEvents_[eventId].DrawSeb(g,142,pr_y+59+2,RESPRIZE_SEB_CHARA,PRIZECHARA_MASTER);
		}else{
			resEvents_[eventId].DrawSeb(g,97,pr_y+59+2,RESPRIZE_SEB_PLAYER_JUMP,prizeFrame_ % resEvents_[eventId].seb[RESPRIZE_SEB_PLAYER_JUMP].GetMaxFrame());
			resEvents_[eventId].DrawSeb(g,142,pr_y+59+2,RESPRIZE_SEB_CHARA,PRIZECHARA_MASTER_PAPER);
		}

		// ary2_ holds confetti pieces as int[] {x, y offset from pr_y, frame}. Pieces outside x
		// 27–211 and y 4–83 are skipped, and the clip limits drawing to the scene area.
		if(ary2_ != null){
			g.SetClip(29,pr_y,180,81);
		for(int i=0;i<ary2_.Size();i++)
		{
			int[] piece = (int[]) ary2_.ElementAt(i);
			if(26 < piece[0] && piece[0] < 212 && 3 < piece[1] && piece[1] < 84){
			resEvents_[eventId].DrawSeb(g,piece[0],pr_y+piece[1],RESPRIZE_SEB_CONFETTI,piece[2]);
			}
		}
			g.ClearClip();
		}
		// The first three frames of GET cover the scene with a rectangle in grey 200, 164, then
		// 64, drawn in render mode 1. Mode 0 is restored afterwards so later drawing is
		// unaffected.
		if(prizeState_ == PRIZESTATE_GET && prizeFrame_ < 3){
		g.SetRenderMode(1,255,255);
		if(prizeFrame_ == 0)g.SetColor(Graphics.GetColorOfRGB(200,200,200));
		if(prizeFrame_ == 1)g.SetColor(Graphics.GetColorOfRGB(164,164,164));
		if(prizeFrame_ == 2)g.SetColor(Graphics.GetColorOfRGB(64,64,64));
		g.FillRect(29,pr_y,180,81);
		g.SetRenderMode(0,255,0);
		}

		int waku_x = 28;
		int waku_w = 182;
		int waku_h = 44;

		// The message opens 3 pixels per frame up to 49. At frame 17 it reaches 51 and is capped,
		// which is also the frame at which GET shows the push prompt.
		int clipH = prizeFrame_ * 3;
		if(clipH >= 49)clipH = 49;
		g.SetClip(waku_x,pr_y+90,waku_w,clipH);

        TextLayout.Draw(g, (String)ary1_.ElementAt(page_), waku_x, pr_y+90, waku_w, waku_h, Graphics.GetColorOfRGB(37,35,54), 4, 34);
		g.ClearClip();

		// The push prompt appears only once the animation has had time to finish: frame 90 for the
		// trophy state, frame 17 for GET.
		if(prizeState_ == PRIZESTATE_TROPHY && prizeFrame_ >= 90){
			apdat_.resCom_.seb[main.AppData.RESCOM_SEB_PUSH].Draw(g,203,pr_y+59+86,apdat_.resCom_.img,-1);
		}
		if(prizeState_ == PRIZESTATE_GET && prizeFrame_ >= 17){
			apdat_.resCom_.seb[main.AppData.RESCOM_SEB_PUSH].Draw(g,203,pr_y+59+86,apdat_.resCom_.img,-1);
		}

                GameView.AddTouch(2);
        }else
        if(type_ == TYPE_FACILITY_GROUP_LIST)
        {
		int waku_flag = WNDFLAG_BOX;

		int[] ret = DrawWindow(g,main.AppData.WINDOW33_WIDTH,main.AppData.WINDOW33_HEIGHT,"施設の一覧",8,24,21,80,waku_flag);
		int x = ret[WNDRET_BOX_LEFT] + 10;
		int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

		DrawScroll(g,ret,list1_.Length,SHOW_FACILITY_H,0,131072);


		//アイテム一覧
		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		g.DrawString("名前",ret[WNDRET_BOX_LEFT] + 10,y);
		g.DrawString("建築",ret[WNDRET_BOX_RIGHT] - 90,y,4);
		g.DrawString("先月利益",ret[WNDRET_BOX_RIGHT] - 10,y,4);

		y = ret[WNDRET_BOX_TOP] + 7;


	for(int i=0;i<SHOW_FACILITY_H;i++)
    	{
		int scrl = scrollValue_+i;
		if(scrl >= list1_.Length)continue;
		// list1_ holds chip model ids. An entry of -1 is the all-facilities row, which has no
		// model.
		int modelId = list1_[scrl];
		data.ChipModel model = null;
		if(modelId != -1)
			model = apdat_.chipModels_[modelId];

		if(select_ == scrl)
		{
			g.SetColor(Graphics.GetColorOfRGB(200,200,255));
			g.FillRect(x-1,y-1,ret[WNDRET_BOX_RIGHT]-10-x+1,14);
		}

		GameView.AddTouch(g,11,x-1,y-1,ret[WNDRET_BOX_RIGHT]-10-x+1,14,131072 | (scrl));


		//施設の名前
		String name = "全て";
		if(model != null)name = model.name_;

		if(model != null){
		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		}else{
		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		}
		g.DrawString(LF("10,,+1"),name,x,y);
			

		//建築総数
		int total = 0;
		int total2 = 0;

		// The all row sums the building count of every listed model, plus last-month profit where
		// it is not -1. It then adds both hidden bath models, which are not in list1_.
		if(model == null){
			for(int j=0;j<list1_.Length;j++)
			{
				int otherId = list1_[j];
				if(otherId != -1){
					total += apdat_.map_.modelTable_[otherId].Size();
					if(apdat_.chipModels_[otherId].lastMonthProfit_ != -1)
					total2 += apdat_.chipModels_[otherId].lastMonthProfit_;		
				}
		
			}
			//チェックしているはず
			total += apdat_.map_.modelTable_[main.AppData.CHIP_BATH_FEMALE_H].Size() 
				+ apdat_.map_.modelTable_[main.AppData.CHIP_BATH_MALE_H].Size();
			if(apdat_.chipModels_[main.AppData.CHIP_BATH_FEMALE_H].lastMonthProfit_ != -1)
			total2 += apdat_.chipModels_[main.AppData.CHIP_BATH_FEMALE_H].lastMonthProfit_;
			if(apdat_.chipModels_[main.AppData.CHIP_BATH_MALE_H].lastMonthProfit_ != -1)
			total2 += apdat_.chipModels_[main.AppData.CHIP_BATH_MALE_H].lastMonthProfit_;
		}else
		{
			// A single model row takes its own count and profit. The male and female baths also
			// add their hidden counterpart.
			total = apdat_.map_.modelTable_[modelId].Size();
			total2 = model.lastMonthProfit_;
			if(model.id_ == main.AppData.CHIP_BATH_MALE){
				total += apdat_.map_.modelTable_[main.AppData.CHIP_BATH_MALE_H].Size();
				total2 += apdat_.chipModels_[main.AppData.CHIP_BATH_MALE_H].lastMonthProfit_;
			}
			if(model.id_ == main.AppData.CHIP_BATH_FEMALE){
				total += apdat_.map_.modelTable_[main.AppData.CHIP_BATH_FEMALE_H].Size();
				total2 += apdat_.chipModels_[main.AppData.CHIP_BATH_FEMALE_H].lastMonthProfit_;
			}
		}
			g.SetColor(Graphics.GetColorOfRGB(30,30,30));
			g.DrawString(LF("10,,+1"), LT("",total),ret[WNDRET_BOX_RIGHT] - 90,y,4);


		//先月利益
		if(total2<0){
			g.SetColor(Graphics.GetColorOfRGB(200,0,0));
		}else{
			g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		}
		g.DrawString(LF("10,,+1"),YEN("円",total2),ret[WNDRET_BOX_RIGHT] - 10,y,4);
	
    		if(select_ == scrl)	    
    	    apdat_.resCom_.seb[main.AppData.RESCOM_SEB_FINGER_R].Draw(g,x-10,y+6,apdat_.resCom_.img,-1);
        y+=16;
	}

	y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	g.DrawString("合計",x,y);
	int totalProfit = 0;

	//全てのみ
	for(int i=0;i<list1_.Length;i++)
	{
		if(list1_[i] == -1)continue;
		data.ChipModel o = apdat_.chipModels_[list1_[i]];
		if(o.lastMonthProfit_ != -1)
			totalProfit += o.lastMonthProfit_;
		if(o.id_ == main.AppData.CHIP_BATH_MALE && apdat_.chipModels_[main.AppData.CHIP_BATH_MALE_H].lastMonthProfit_ != -1){
			totalProfit += apdat_.chipModels_[main.AppData.CHIP_BATH_MALE_H].lastMonthProfit_;
		}
		if(o.id_ == main.AppData.CHIP_BATH_FEMALE && apdat_.chipModels_[main.AppData.CHIP_BATH_FEMALE_H].lastMonthProfit_ != -1){
			totalProfit += apdat_.chipModels_[main.AppData.CHIP_BATH_FEMALE_H].lastMonthProfit_;
		}
    	}

		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		// The kind count subtracts one for the all row and is floored at 0, so an empty list shows
		// 0.
		g.DrawString(LT("<0>種類",main.AppData.ClampMin(list1_.Length-1,0)),x+65,y,4);
			if(totalProfit<0){
			g.SetColor(Graphics.GetColorOfRGB(200,0,0));
		}else{
			g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		}
		g.DrawString(YEN("円",totalProfit),ret[WNDRET_BOX_RIGHT] - 10,y,4);
        }else
        if(type_ == TYPE_FACILITY_LIST)
        {
	String title = "";
	if(chipModel_ != null)title = chipModel_.name_;
		if(chipModel_ == null)title = LT("全ての施設");
		int waku_flag = WNDFLAG_BOX | WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;

		// The facility list always has two column pages, so the arrows are always drawn and the
		// title ends in /2.
		int[] ret = DrawWindow(g,main.AppData.WINDOW33_WIDTH,main.AppData.WINDOW33_HEIGHT,
			title+LT("一覧 ")+(page_+1)+"/"+2
			,8,24,21,80,waku_flag);
		int x = ret[WNDRET_BOX_LEFT] + 10;
		int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

		DrawScroll(g,ret,ary1_.Size(),SHOW_FACILITY_H,0,131072);


		//アイテム一覧
		g.SetColor(Graphics.GetColorOfRGB(60,100,200));

		// Page 0 shows satisfaction, scenery and earnings; page 1 shows yearly visitors and
		// last-month profit.
		if(page_ == 0)
		{
		g.DrawString("名前",ret[WNDRET_BOX_LEFT] + 10,y);
		g.DrawString("人気",ret[WNDRET_BOX_RIGHT] - 100+3,y,4);
		g.DrawString("景色",ret[WNDRET_BOX_RIGHT] - 65+2,y,4);
		g.DrawString("料金",ret[WNDRET_BOX_RIGHT] - 10,y,4);
		}else{
		g.DrawString("名前",ret[WNDRET_BOX_LEFT] + 10,y);
		g.DrawString("年間利用",ret[WNDRET_BOX_RIGHT] - 90,y,4);
		g.DrawString("先月利益",ret[WNDRET_BOX_RIGHT] - 10,y,4);
		}

		y = ret[WNDRET_BOX_TOP] + 7;


	for(int i=0;i<SHOW_FACILITY_H;i++)
    {
		int scrl = scrollValue_+i;
		if(scrl >= ary1_.Size())continue;
		game.Building o = (game.Building) ary1_.ElementAt(scrl);

		String name = o.name_;

		if(select_ == scrl)
		{
			g.SetColor(Graphics.GetColorOfRGB(200,200,255));
			g.FillRect(x-1,y-1,ret[WNDRET_BOX_RIGHT]-10-x+1,14);
		}

	GameView.AddTouch(g,11,x-1,y-1,ret[WNDRET_BOX_RIGHT]-10-x+1,14,131072 | (scrl));


		//chipModelつかえませんよ
		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		g.DrawString(LF("10,,+1"),name,x,y);

		if(page_ == 0)
		{
			g.SetColor(Graphics.GetColorOfRGB(30,30,30));
			g.DrawString(LF("10,,+1"), ""+o.GetTotalSatisfaction(),ret[WNDRET_BOX_RIGHT] - 100,y,4);
			// A mood_ of 0 is drawn as "--" instead of a number image. The scenery ranking below
			// follows the same rule.
			if(o.mood_ == 0){
				g.DrawString(LF("10,,+1"),"--",ret[WNDRET_BOX_RIGHT] - 65,y,4);
			}else{
	        	        apdat_.DrawNumImage(g,main.AppData.RESCOM_SEB_NUM21,JString.ValueOf(o.mood_),ret[WNDRET_BOX_RIGHT] - 65,y,0,4);
			}
			g.SetColor(Graphics.GetColorOfRGB(30,30,30));
			g.DrawString(LF("10,,+1"),YEN("円",o.GetTotalEarnings()),ret[WNDRET_BOX_RIGHT] - 10,y,4);
		}else{
			g.SetColor(Graphics.GetColorOfRGB(30,30,30));
			g.DrawString(LF("10,,+1"),LT("<0>人",o.GetVisitorRecordNum()),ret[WNDRET_BOX_RIGHT] - 90,y,4);
			if(o.lastMonthProfit_<0){
				g.SetColor(Graphics.GetColorOfRGB(200,0,0));
			}
			g.DrawString(LF("10,,+1"),YEN("円",o.lastMonthProfit_),ret[WNDRET_BOX_RIGHT] - 10,y,4);
		}

		// The pointer is hidden whenever another form sits on top of this one.
		if(select_ == scrl && apdat_.IsTopForm(this))
		apdat_.resCom_.seb[main.AppData.RESCOM_SEB_FINGER_R].Draw(g,x-10,y+6,apdat_.resCom_.img,-1);
		
		y+=16;
	}

	y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
	g.SetColor(Graphics.GetColorOfRGB(60,100,200));


	// With a specific model the footer is a hint. For all facilities it names the selected
	// building's model and its coordinates, which requires ary1_ to be non-empty and select_ to be
	// in range.
	if(chipModel_ != null)
	{g.DrawString("決定キーでその施設へ移動します",120,y,2);}else{
	game.Building o = (game.Building) ary1_.ElementAt(select_);
	data.ChipModel m = o.GetModel(true);
			g.DrawString(m.name_,x,y);
		g.SetColor(Graphics.GetColorOfRGB(30,30,30)); 
		g.DrawString(LT("住所(<0>,<1>)",o.xi_+"\t"+o.yi_),ret[WNDRET_BOX_RIGHT] - 10,y,4);
}
        }else
        if(type_ == TYPE_LODGING_GROUP_LIST)
        {
		int waku_flag = WNDFLAG_BOX;

		int[] ret = DrawWindow(g,main.AppData.WINDOW34_WIDTH,main.AppData.WINDOW34_HEIGHT,"宿泊客の一覧",8,24,21,80,waku_flag);
		int x = ret[WNDRET_BOX_LEFT] + 10;
		int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

		DrawScroll(g,ret,list1_.Length,SHOW_LODGING_H,0,131072);


	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	g.DrawString("名前",ret[WNDRET_BOX_LEFT] + 10+30,y);
		apdat_.resCom_.DrawSeb(g,ret[WNDRET_BOX_RIGHT] - 50-24,y-1,main.AppData.RESCOM_SEB_POPULARITY);
	g.DrawString("人数",ret[WNDRET_BOX_RIGHT] - 10,y,4);

	y = ret[WNDRET_BOX_TOP] + 7;

	for(int i=0;i<SHOW_LODGING_H;i++)
    {
		int scrl = scrollValue_+i;
		if(scrl >= list1_.Length)continue;
		// list1_ holds character ids and list2_ holds the guest count for the same row index.
		int charaId = list1_[scrl];
		data.Character chara = apdat_.characters_[charaId];

		if(select_ == scrl)
		{
			g.SetColor(Graphics.GetColorOfRGB(200,200,255));
			g.FillRect(x-1,y-1,ret[WNDRET_BOX_RIGHT]-10-x+1,14);
		}

	GameView.AddTouch(g,11,x-1,y-1,ret[WNDRET_BOX_RIGHT]-10-x+1,14,131072 | (scrl));

		apdat_.DrawHuman(g,x+8,y+12,main.AppData.RESBODY_BUSTUP,0,game.Human.TYPE_CUSTOMER,chara,0);


		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		g.DrawString(chara.name_,x+30,y);

		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		g.DrawString(LT("<0>人",list2_[scrl]),ret[WNDRET_BOX_RIGHT] - 10,y,4);
		apdat_.DrawNumImage(g,main.AppData.RESCOM_SEB_NUM10,JString.ValueOf(chara.popularity_),ret[WNDRET_BOX_RIGHT] - 50,y,0,4);

    		if(select_ == scrl)	    
    	    apdat_.resCom_.seb[main.AppData.RESCOM_SEB_FINGER_R].Draw(g,x-10,y+6,apdat_.resCom_.img,-1);
		
		y+=16;
	}

	y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	g.DrawString("合計",x,y);
	int totalGuests = 0;

	// The total sums list2_ over list1_'s length, so list2_ must be at least that long.
	for(int i=0;i<list1_.Length;i++)
    	{
		totalGuests += list2_[i];
    	}

		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		g.DrawString(LT("<0>種類",list1_.Length),x+65,y,4);
		g.DrawString(LT("",totalGuests),ret[WNDRET_BOX_RIGHT] - 10,y,4);
        }else
        if(type_ == TYPE_LODGING_LIST)
        {
		int waku_flag = WNDFLAG_BOX;

		int[] ret = DrawWindow(g,main.AppData.WINDOW34_WIDTH,main.AppData.WINDOW34_HEIGHT,chara_.name_+LT("一覧"),8,24,21,80,waku_flag);
		int x = ret[WNDRET_BOX_LEFT] + 10;
		int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

		DrawScroll(g,ret,list1_.Length,SHOW_LODGING_H,0,131072);


		//アイテム一覧
		g.SetColor(Graphics.GetColorOfRGB(60,100,200));

		g.DrawString("部屋",ret[WNDRET_BOX_LEFT] + 10,y);
		g.DrawString("滞在",ret[WNDRET_BOX_RIGHT] - 75,y,4);
		g.DrawString("所持金",ret[WNDRET_BOX_RIGHT] - 10,y,4);

		y = ret[WNDRET_BOX_TOP] + 7;

	for(int i=0;i<SHOW_LODGING_H;i++)
    	{
		int scrl = scrollValue_+i;
		if(scrl >= list1_.Length)continue;
		// list1_ holds indices into apdat_.humans_. A guest with no home_ leaves the room column
		// blank.
		game.Human human = (game.Human) apdat_.humans_.ElementAt(list1_[scrl]);
		
		if(select_ == scrl)
		{
			g.SetColor(Graphics.GetColorOfRGB(200,200,255));
			g.FillRect(x-1,y-1,ret[WNDRET_BOX_RIGHT]-10-x+1,14);
		}
		GameView.AddTouch(g,11,x-1,y-1,ret[WNDRET_BOX_RIGHT]-10-x+1,14,131072 | (scrl));

		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		if(human.home_ != null)
		g.DrawString(human.home_.name_,x,y);

		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		g.DrawString(LT("<0>日目",human.lodgingDaysMax_),ret[WNDRET_BOX_RIGHT] - 75,y,4);

		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		g.DrawString(YEN("円",human.money_),ret[WNDRET_BOX_RIGHT] - 10,y,4);

    		if(select_ == scrl)	    
    	    apdat_.resCom_.seb[main.AppData.RESCOM_SEB_FINGER_R].Draw(g,x-10,y+6,apdat_.resCom_.img,-1);
		
		y+=16;
	}

	y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	g.DrawString("決定キーでその人を追跡します",120,y,2);
        }else
        if(type_ == TYPE_MOOD_TOP10)
        {
		int waku_flag = WNDFLAG_BOX;

		int[] ret = DrawWindow(g,main.AppData.WINDOW35_WIDTH,main.AppData.WINDOW35_HEIGHT,"景色ﾗﾝｷﾝｸﾞ",8,24,21,80,waku_flag);
		int x = ret[WNDRET_BOX_LEFT] + 10;
		int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

		DrawScroll(g,ret,list1_.Length,SHOW_MOOD10_H,0,131072);

		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		g.DrawString("施設の景色TOP10",120,y,2);

	y = ret[WNDRET_BOX_TOP] + 7;

	for(int i=0;i<SHOW_MOOD10_H;i++)
    	{
		int scrl = scrollValue_+i;
		if(scrl >= list1_.Length)continue;
		// list1_ holds indices into the map's buildings_, already in rank order. The rank drawn is
		// scrl + 1.
		game.Building building = (game.Building) apdat_.map_.buildings_.ElementAt(list1_[scrl]);
		String name = building.name_;
		// Buildings that were never renamed get their model name prefixed.
		if(!building.isNameChange_){
			name = building.GetModel(true).name_ + " " + name;
		}
			
		if(select_ == scrl)
		{
			g.SetColor(Graphics.GetColorOfRGB(200,200,255));
			g.FillRect(x-1,y-1,ret[WNDRET_BOX_RIGHT]-10-x+1,14);
		}

	GameView.AddTouch(g,11,x-1,y-1,ret[WNDRET_BOX_RIGHT]-10-x+1,14,131072 | (scrl));
		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
		g.DrawString(LT("<0>位",scrl+1),x,y);
		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		g.DrawString(name,x+24,y);

	if(building.mood_ == 0){
		g.DrawString("--",ret[WNDRET_BOX_RIGHT] - 10,y,4);
	}else{
		    apdat_.DrawNumImage(g,main.AppData.RESCOM_SEB_NUM21,JString.ValueOf(building.mood_),ret[WNDRET_BOX_RIGHT] - 10,y,0,4);
	}
    		if(select_ == scrl)	    
    	    apdat_.resCom_.seb[main.AppData.RESCOM_SEB_FINGER_R].Draw(g,x-10,y+6,apdat_.resCom_.img,-1);
		
		y+=16;
	}

	y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);
	g.SetColor(Graphics.GetColorOfRGB(60,100,200));
	g.DrawString("決定キーでその施設へ移動します",120,y,2);
        }else
        if(type_ == TYPE_DICTIONARY)
        {

		int waku_flag = WNDFLAG_BOX;

		if(list1_.Length > 1){
			waku_flag |= WNDFLAG_LEFT_ARW | WNDFLAG_RIGHT_ARW;
		}

		int[] ret = DrawWindow(g,main.AppData.WINDOW36_WIDTH,main.AppData.WINDOW36_HEIGHT,LT("相性辞典 ")+" "+(page_+1)+"/"+list1_.Length,8,24,21,80,waku_flag);
		int x = ret[WNDRET_BOX_LEFT] + 10;
		int y = GetBoxHeaderY(ret[WNDRET_BOX_TOP]);

		// The title joins the main facility name with each surrounding facility's name.
		data.CombinationData o = apdat_.combinationData_[list1_[page_]];

		String title = o.GetFacilityName();

		for(int i=0;i<o.aroundFacility_.Length;i++)
		{
			title += LT(" と ") + (apdat_.chipModels_[o.aroundFacility_[i]]).name_;
		}
		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		g.DrawString(title,120,y,2);

		if(o.new_){
			apdat_.resCom_.DrawSeb(g,ret[WNDRET_BOX_LEFT] + 10,ret[WNDRET_BOX_TOP] + 5,main.AppData.RESCOM_SEB_NEW);
		}
		y = ret[WNDRET_BOX_TOP] + 7;

		// The row is split evenly into one slot for the main facility and one for each surrounding
		// facility.
		int facilityCount = 1 + o.aroundFacility_.Length;
		for(int i=0;i<facilityCount;i++)
		{
			int[] area = apdat_.GetEvenlyDivisionArea(ret[WNDRET_BOX_LEFT] + 10,ret[WNDRET_BOX_RIGHT] - 10,10,i,facilityCount);

			int cm = -1;
			// Slot 0 draws facilities_[value1_], or the alternative label when value1_ is -1.
			// Slots after it draw aroundFacility_[i-1]. Each slot is clipped to 60 pixels high.
			if(value1_ != -1)
				cm = o.facilities_[value1_];
			if(i>0)
				cm = o.aroundFacility_[i-1];

			g.SetClip(area[0],y,area[1]-area[0],60);

			if(cm == -1)
			{
				g.SetColor(Graphics.GetColorOfRGB(60,100,200));
				g.DrawString("または",area[0]+(area[1]-area[0])/2,y+(60-game.Map.SIZE_H),2);
			}else{
				apdat_.DrawChipModel(g,apdat_.chipModels_[cm],area[0] + (area[1]-area[0])/2 - game.Map.STEP_X,y+(60-game.Map.SIZE_H),false);

			}
			g.ClearClip();
		}

		y = ret[WNDRET_BOX_BOTTOM] - 20;

		String effectText = "<co=3c64c8>"+o.GetEffectRange()+"</co> "+o.explain_;
		g.SetColor(Graphics.GetColorOfRGB(30,30,30));
		g.DrawString2(effectText,120,y,2);

	y = GetBoxFooterY(ret[WNDRET_BOX_BOTTOM]);

	// allFound becomes true if any one of facilities_ is found. The second loop then requires
	// every surrounding facility to be found, and stops at the first that is not. For example,
	// facilities {A, B} with only B found, plus a found C around them, gives true.
	bool allFound = false; 
		for(int i=0;i<o.facilities_.Length;i++)
		{
			if(apdat_.chipModels_[o.facilities_[i]].state_ == data.ChipModel.STATE_FINDED)
			{
				allFound = true;
			}
		}
		for(int i=0;i<o.aroundFacility_.Length && allFound;i++)
		{
			allFound = apdat_.chipModels_[o.aroundFacility_[i]].state_ == data.ChipModel.STATE_FINDED;
		}

		if(!allFound){
			g.SetColor(Graphics.GetColorOfRGB(200,0,0));
			g.DrawString("まだ作れません",120,y,2);
		}else{
						// The placed count is read from the map by combination index. Zero or less
						// shows the absent message.
						int count = apdat_.map_.combinations_[list1_[page_]];

		g.SetColor(Graphics.GetColorOfRGB(60,100,200));
			if(count <= 0)
			{
				g.DrawString("旅館内に存在していません",120,y,2);
			}else{
				g.DrawString(LT("",count),120,y,2);
			}
		}

		// The entry indexed by combination id is incremented on every draw.
		list2_[o.id_]++;
        }
        else
        {
        // Every type not matched above is drawn by DrawBuildInfoAndNotes.
        DrawBuildInfoAndNotes(g);
        }
        }
    }
}
