/*
 * Sets up a sub-screen's starting state each time Init runs, with type_ choosing the branch. It
 * resets the jingle and frame counters, sets the two soft-key labels from configData_, and then
 * fills the fields the chosen screen reads. Menu types queue entries through AddMenu. List screens
 * collect indices from apdat_ tables into list1_, list2_, ary1_, ary2_ or buildList_ and order
 * them with in-place bubble passes. Event screens allocate resEvents_, may set eventIds_, and call
 * SetEvent(0). Several branches read chara_, mapchip_, chipModel_, item_, invest_, guideBook_ or
 * page_ as inputs, and the facility-use branch also changes model bonuses and use counts.
 */
using kairo.common.cfg;
using kairo.unity.ui;
using kairo.unity.util;
using game;
using data;
using java.lang;
using java.util;
using main;
using Character = data.Character;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Returns true on every path; a type_ that matches no branch still gets the counter reset
        /// and soft labels.
        /// </summary>
        public override bool Init()
        {
            base.Init();
            // jingle_ = -1 and frame_ = 0 restart per-screen timing on every Init; the dictionary
            // branch later overrides frame_.
            jingle_ = -1;
            frame_ = 0;

            // vct is shared scratch: the customer-target, invest-list and dictionary branches
            // append to this empty vector, while other branches replace it with a new one.
            Vector vct = new Vector();



            // Each configData_ row holds the left and right soft-label indices into
            // AppData.softLabels_; the build-info branch may later replace the left one.
            int softLeft = configData_[type_][0];
            int softRight = configData_[type_][1];
            // With the TRIAL_VERSION flag on and IsMenu() true, the left key shows the SOFT_SITE
            // label instead of the configured one.
            if (Config.TRIAL_VERSION && IsMenu())
            {
                softLeft = AppData.SOFT_SITE;
            }

            SetSoftLabel(AppData.softLabels_[softLeft], AppData.softLabels_[softRight], null, null);
            if (type_ == TYPE_MAIN_MENU)
            {
                // Only the main menu clears menus_ before adding. Purchase and Invest appear only
                // when their bits are set in the save flag word.
                menus_ = null;
                AddMenu(MENU_BUILD, MENUSTATE_ENABLE);
                AddMenu(MENU_CUSTOMER, MENUSTATE_ENABLE);
                if (BitUtil.Check(apdat_.save_.ints[AppData.SAVEI_FLAG], AppData.FLAG_MERCHANT))
                    AddMenu(MENU_PURCHASE, MENUSTATE_ENABLE);
                if (BitUtil.Check(apdat_.save_.ints[AppData.SAVEI_FLAG], AppData.FLAG_INVEST))
                    AddMenu(MENU_INVEST, MENUSTATE_ENABLE);
                AddMenu(MENU_INFO, MENUSTATE_ENABLE);
                AddMenu(MENU_SYSTEM, MENUSTATE_ENABLE);
            }
            else if (type_ == TYPE_SYSTEM_MENU)
            {
                AddMenu(MENU_SAVE, MENUSTATE_ENABLE);
                AddMenu(MENU_CONFIG, MENUSTATE_ENABLE);
                AddMenu(MENU_TUTORIAL, MENUSTATE_ENABLE);
                AddMenu(MENU_RANKING, MENUSTATE_ENABLE);
                AddMenu(MENU_TITLE, MENUSTATE_ENABLE);
            }
            else if (type_ == TYPE_INFO_MENU)
            {
                AddMenu(MENU_FACILITY_LIST, MENUSTATE_ENABLE);
                AddMenu(MENU_HOTEL_INFO, MENUSTATE_ENABLE);
                AddMenu(MENU_DICTIONARY, MENUSTATE_ENABLE);
                // The guidebook entry depends on the FLAG_GUIDEBOOK bit of the same save flag
                // word.
                if (BitUtil.Check(apdat_.save_.ints[AppData.SAVEI_FLAG], AppData.FLAG_GUIDEBOOK))
                    AddMenu(MENU_GUIDEBOOK, MENUSTATE_ENABLE);
            }
            else if (type_ == TYPE_MANUAL)
            {

                // ひな形
                textLay_ = new TextLayout();
                // Japanese text uses a 146-wide box with line space 6. Other languages get 186
                // wide, line space 8 and font size 10; both are 124 tall.
                if (Jp())
                {
                    textLay_.SetSize(146, 124);
                    textLay_.SetLineSpace(6);
                }
                else
                {
                    textLay_.SetSize(186, 124);
                    textLay_.SetLineSpace(8);
                    textLay_.SetFontSize(10);
                }
                textLay_.SetTextCheckSize(-1);
                textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                // page_ must be a valid index into manualTexts_.
                textLay_.SetText(apdat_.manualTexts_[page_]);
                textLay_.Flush();
            }
            else if (type_ == TYPE_SAVE)
            {
                InitDialog("ゲームセーブ中", string.Empty);
            }
            else if (type_ == TYPE_NEWS)
            {
            }
            else if (type_ == TYPE_CLEARPOINT)
            {
                // ポイント加算
                long[] points = new long[POINT_END];
                // Three parallel arrays are indexed by the POINT_ constants: points holds raw
                // counts, edPoints_ the weighted score lines and edItems_ the display strings.
                edItems_ = new string[POINT_END];
                edPoints_ = new long[POINT_END];
                edEffectPoints_ = new long[POINT_END];
                points[POINT_MONEY] = apdat_.save_.lngs[AppData.SAVEL_MONEY];
                for (int i = 0; i < apdat_.combinationData_.Length; i++)
                {
                    if (apdat_.combinationData_[i].state_ == CombinationData.STATE_FINDED)
                        points[POINT_COMBINATION]++;
                }
                // This count starts at index 1, so investData_[0] is never counted, while the
                // other tallies here start at 0.
                for (int i = 1; i < apdat_.investData_.Length; i++)
                {
                    if (apdat_.investData_[i].state_ == InvestData.STATE_COMPLETE)
                        points[POINT_INVESTS]++;
                }
                for (int i = 0; i < apdat_.characters_.Length; i++)
                {
                    Character cr = apdat_.characters_[i];
                    // Unfound characters and those failing CheckNormalCustomer are skipped, so
                    // this counts distinct found customer types, not visits.
                    if (cr.state_ == Character.STATE_UNFINDED || !cr.CheckNormalCustomer())
                        continue;
                    points[POINT_CUSTOMERTYPE]++;
                }
                points[POINT_CUSTOMERS] = apdat_.save_.ints[AppData.SAVEI_TOTAL_LODGING_CUSTOMERS];
                points[POINT_POPULARITY] = apdat_.GetHotelPopularity();
                for (int i = 0; i < apdat_.guideBookData_.Length; i++)
                {
                    if (apdat_.guideBookData_[i].acquiredTrophy_)
                        points[POINT_TROPHY]++;
                }
                points[POINT_SPRING] = apdat_.save_.ints[AppData.SAVEI_BEST_EFFICACY];
                points[POINT_MOOD] = apdat_.save_.ints[AppData.SAVEI_BEST_MOOD];

                // 加算ポイントの変換
                for (int i = 0; i < points.Length; i++)
                    edPoints_[i] = points[i] * POINT_MUL[i];

                // Money is first multiplied by its POINT_MUL factor and then divided by 500 with
                // truncation. For example, 1,234,567 with a factor of 1 gives 2,469.
                edPoints_[POINT_MONEY] /= 500;

                // 小計値 
                for (int i = 0; i < POINT_PAGE[0] - 1; i++)
                    points[POINT_TOTAL1] += edPoints_[i];
                edPoints_[POINT_TOTAL1] = points[POINT_TOTAL1];
                // The total is the subtotal plus the page-two lines.
                for (int i = POINT_PAGE[0] - 1; i < POINT_PAGE[1] - 1; i++)
                    points[POINT_TOTAL2] += edPoints_[i];
                // The second range runs from POINT_PAGE[0] - 1 to POINT_PAGE[1] - 2. After these
                // two copies, both totals hold weighted values while every other entry of points
                // stays raw.
                edPoints_[POINT_TOTAL2] = points[POINT_TOTAL2];

                // The <0> slot is filled from the raw points value, not the weighted one: money as
                // a yen amount and every other line comma-separated. For the two totals raw and
                // weighted agree, because they were copied across.
                for (int i = 0; i < edPoints_.Length; i++)
                {
                    if (i == POINT_MONEY)
                        edItems_[i] = StringUtil.Replace(LT(POINT_STR[i]), "<0>", YEN("円", points[i]));
                    else
                        edItems_[i] = StringUtil.Replace(LT(POINT_STR[i]), "<0>", AppData.CommaSeparate(points[i]));
                }
            }
            else if (type_ == TYPE_EVENT)
            {
                // Unlike the other event branches, this one leaves eventIds_ unassigned before
                // SetEvent(0).
                resEvents_ = new ResourceManager[EVENT_END];
                SetEvent(0);
            }
            else if (type_ == TYPE_SAVE_MENU)
            {
                AddMenu(MENU_CONTINUE, MENUSTATE_ENABLE);
                AddMenu(MENU_NEWGAME, MENUSTATE_ENABLE);
                AddMenu(MENU_DELETE, MENUSTATE_ENABLE);
            }
            // A second if-chain begins here and is checked even after a branch of the first chain
            // has run.
            if (type_ == TYPE_BUILD)
            {
                // One vector per build category collects the indices of chip models that are found
                // and have at least one build ground; null slots are skipped.
                Vector[] lists = new Vector[BCATEGORY_END];
                for (int i = 0; i < lists.Length; i++)
                    lists[i] = new Vector();
                for (int i = 0; i < apdat_.chipModels_.Length; i++)
                {
                    if (apdat_.chipModels_[i] == null || apdat_.chipModels_[i].state_ != ChipModel.STATE_FINDED)
                        continue;

                    ChipModel m = apdat_.chipModels_[i];
                    if (m.buildGrounds_.Length == 0)
                        continue;
                    // カテゴリ
                    int cate = AppData.ClampMin(m.category_, 0);
                    // ClampMin above sends models with a negative category_ into category 0.
                    lists[cate].AddElement(new JInteger(i));
                }
                // ソート
                Vector v;
                // Each category is bubble-sorted by ascending sort_. Swaps happen only on strictly
                // greater values, so models with equal sort_ keep table order.
                for (int k = 0; k < lists.Length; k++)
                {
                    v = lists[k];
                    for (int i = 0; i < v.Size() - 1; i++)
                    {
                        for (int j = v.Size() - 1; j > i; j--)
                        {
                            if (apdat_.chipModels_[((JInteger)v.ElementAt(j - 1)).IntValue()].sort_ > apdat_.chipModels_[((JInteger)v.ElementAt(j)).IntValue()].sort_)
                            {
                                object o = v.ElementAt(j);
                                v.SetElementAt(v.ElementAt(j - 1), j);
                                v.SetElementAt(o, j - 1);
                            }
                        }
                    }

                }
                // Each row of buildList_ is {owned count from haveChipModels_, model index}.
                // Category 0 gets one extra slot, which the two lines after the loop fill.
                buildList_ = new int[BCATEGORY_END][][];
                for (int k = 0; k < lists.Length; k++)
                {
                    int s = 0;
                    if (k == 0)
                        s = 1;
                    buildList_[k] = new int[lists[k].Size() + s][];
                    for (int i = 0; i < lists[k].Size(); i++)
                    {
                        int n = ((JInteger)lists[k].ElementAt(i)).IntValue();
                        buildList_[k][i + s] = new int[]{apdat_.haveChipModels_[n],n};
                    }
                }
                // These two lines move category 0's first model to slot 0 and turn slot 1 into a
                // {-1} row. For models A and B, the loop leaves [null, A, B] and these lines make
                // it [A, {-1}, B].
                buildList_[0][0] = buildList_[0][1];
                buildList_[0][1] = new int[] { -1 };
                buildCategory_ = BCATEGORY_ENVIRONMENT;
                
                // The build explanation event runs only while CheckAlreadyEvent reports it has not
                // yet happened.
                if (!apdat_.CheckAlreadyEvent(AppData.EVENT_EXPL_BUILD))
                    apdat_.ExecEvent(AppData.EVENT_EXPL_BUILD, null, null);
            }
            else if (type_ == TYPE_BUILD_INFO)
            {
                // ひな形
                if (mapchip_ != null)
                {
                    // With a map chip, its model is used, unless a struct building is attached,
                    // whose model takes its place. Without a chip, chipModel_ must already be set,
                    // since it is read just below.
                    chipModel_ = mapchip_.GetModel();
                    if (mapchip_.GetStructBuilding() != null)
                        chipModel_ = mapchip_.GetStructBuilding().GetModel(true);
                }
                // buildFrame_ is the model's frame_ scaled by 100, so frame_ 3 gives 300.
                buildFrame_ = chipModel_.frame_ * 100;
                workerFrame_ = 0;

                Building b = null;
                if (mapchip_ != null)
                    b = mapchip_.GetBuilding(true);

                // Visitor records are gathered only for a placed building whose model carries
                // FLAG_VISIT; in that case the left soft key becomes SOFT_KAIMEI.
                if (b != null && chipModel_.Check(ChipModel.FLAG_VISIT))
                {
                    SetSoftLabel(AppData.softLabels_[AppData.SOFT_KAIMEI],
                        AppData.softLabels_[configData_[type_][1]], null, null);
                    ary1_ = new Vector();
                    int month = apdat_.save_.ints[AppData.SAVEI_MONTH];
                    for (int i = 0; i < 12; i++)
                    {
                        // Months are walked backward from the current one, wrapping at 12: with
                        // month 2 the order is 2, 1, 0, 11, 10 and so on. Each month with records
                        // adds a one-element {month} header to ary1_, followed by that month's
                        // records; empty months add nothing.
                        int cm = (month - i + 12) % 12;
                        if (b.visitorRecord_[cm].Size() == 0)
                            continue;
                        ary1_.AddElement(new int[] { cm });
                        for (int j = 0; j < b.visitorRecord_[cm].Size(); j++)
                        {
                            ary1_.AddElement(b.visitorRecord_[cm].ElementAt(j));
                        }
                    }
                }

                // 浴場の場合の効能名リスト
                if (chipModel_.type_ == ChipModel.TYPE_BATH)
                {
                    // Seven slots list efficacy indices in order and use -1 once the table runs
                    // out, so five efficacies give {0, 1, 2, 3, 4, -1, -1}.
                    list2_ = new int[7];
                    int n = 0;
                    for (int i = 0; i < list2_.Length; i++)
                    {
                        if (n < apdat_.efficacyData_.Length)
                            list2_[i] = n;
                        else
                            list2_[i] = -1;
                        n++;
                    }
                }

                ary2_ = new Vector();
                // ary2_ always starts with an empty int[] entry, so combination pages begin at
                // index 1.
                ary2_.AddElement(new int[0]);
                if (b != null && b.Check(ChipModel.FLAG_VISIT)
                    && b.Check(ChipModel.FLAG_BUILD_ENABLE))
                {
                    Vector ary = new Vector();
                    int w = 0;
                    for (int i = 0; i < b.combinations_.Length; i++)
                    {
                        // Only combinations with a positive count on this building are listed.
                        if (b.combinations_[i] <= 0)
                            continue;
                        CombinationData comb = apdat_.combinationData_[i];
                        // A page is flushed before an entry that would push its summed
                        // aroundFacility_ lengths past SHOW_COMBINATION_H. With a limit of 6 and
                        // lengths 3, 2, 4, the first two share a page (sum 5) and the third starts
                        // a new one.
                        if (w + comb.aroundFacility_.Length > SHOW_COMBINATION_H)
                        {
                            ary2_.AddElement(apdat_.IntegerVectorToIntAry(ary));
                            ary.RemoveAllElements();
                            w = 0;
                        }
                        ary.AddElement(new JInteger(i));
                        w += comb.aroundFacility_.Length;
                    }
                    // The last page is added when it has entries or when no page was added yet. A
                    // building with no combinations therefore still gets one empty page after the
                    // leading entry.
                    if (ary.Size() > 0 || ary2_.Size() == 1)
                        ary2_.AddElement(apdat_.IntegerVectorToIntAry(ary));
                }


                // The RECORD page appears only for a placed chip and the EFFICACY page only for
                // bath models; DEFAULT, AFFINITY and ITEM are in every case.
                if (mapchip_ == null)
                {
                    if (chipModel_.type_ == ChipModel.TYPE_BATH)
                        buildInfoPages_ = new int[] { 
                            BUILDINFOPAGE_DEFAULT,
                            BUILDINFOPAGE_EFFICACY, 
                            BUILDINFOPAGE_AFFINITY,
                            BUILDINFOPAGE_ITEM
                        };
                    else
                        buildInfoPages_ = new int[] { 
                            BUILDINFOPAGE_DEFAULT,
                            BUILDINFOPAGE_AFFINITY,
                            BUILDINFOPAGE_ITEM
                        };
                }
                else
                {
                    if (chipModel_.type_ == ChipModel.TYPE_BATH)
                        buildInfoPages_ = new int[] { 
                            BUILDINFOPAGE_DEFAULT, 
                            BUILDINFOPAGE_EFFICACY,
                            BUILDINFOPAGE_AFFINITY,
                            BUILDINFOPAGE_RECORD,
                            BUILDINFOPAGE_ITEM 
                        };
                    else
                        buildInfoPages_ = new int[] { 
                            BUILDINFOPAGE_DEFAULT, 
                            BUILDINFOPAGE_AFFINITY,
                            BUILDINFOPAGE_RECORD,
                            BUILDINFOPAGE_ITEM 
                        };
                }
            }
            else if (type_ == TYPE_NEW_BUILD || type_ == TYPE_NEW_CUSTOMER
                || type_ == TYPE_NEW_EFFICACY)
            {
                resEvents_ = new ResourceManager[EVENT_END];
                // New-build, new-customer and new-efficacy notices all play the single
                // EVENT_SPECIAL event.
                eventIds_ = new int[] { EVENT_SPECIAL };
                SetEvent(0);
            }
            else if (type_ == TYPE_CUSTOMER_LIST)
            {
                // The target-customer explanation runs only while CheckAlreadyEvent reports it has
                // not happened yet.
                if (!apdat_.CheckAlreadyEvent(AppData.EVENT_EXPL_TARGET_CUSTOMER))
                    apdat_.ExecEvent(AppData.EVENT_EXPL_TARGET_CUSTOMER, null, null);
            }
            else if (type_ == TYPE_CUSTOMER)
            {

            }
            else if (type_ == TYPE_CUSTOMER_TARGET)
            {
                // Candidates are found normal customers, kept as indices into characters_.
                for (int i = 0; i < apdat_.characters_.Length; i++)
                {
                    Character c = apdat_.characters_[i];
                    if (!c.CheckNormalCustomer() || c.state_ != Character.STATE_FINDED)
                        continue;
                    vct.AddElement(new JInteger(i));
                }
                if (chara_ != null)
                    vct.InsertElementAt(new JInteger(-1), 0);
                // Sorting then orders customers by ascending money_; swaps happen only on a strict
                // difference, so ties keep index order.
                list1_ = apdat_.IntegerVectorToIntAry(vct);
                // 所持金の少ない順に並び替え
                list2_ = new int[list1_.Length];
                // Sorting skips the -1 entry inserted at the front when chara_ is set, so it stays
                // first. It would otherwise be used as an index into characters_.
                for (int i = chara_ != null ? 1 : 0; i < list1_.Length - 1; i++)
                {
                    for (int j = list1_.Length - 1; j > i; j--)
                    {
                        if (apdat_.characters_[list1_[j - 1]].money_ > apdat_.characters_[list1_[j]].money_)
                        {
                            int no = list1_[j];
                            list1_[j] = list1_[j - 1];
                            list1_[j - 1] = no;
                        }
                    }
                }
                // select_ becomes the position of chara_ in the sorted list. The search starts at
                // 1, past the leading entry, and leaves select_ unchanged when nothing matches.
                for (int i = 1; i < list1_.Length; i++)
                {
                    if (apdat_.characters_[list1_[i]] == chara_)
                    {
                        select_ = i;
                        break;
                    }
                }
                // ScrollUpdate gets the full list length, including any leading -1 entry, together
                // with SHOW_CUSTOMER_TARGET_H.
                ScrollUpdate(list1_.Length, SHOW_CUSTOMER_TARGET_H);
            }

            // 商人
            else if (type_ == TYPE_PURCHASE)
            {
                ary1_ = new Vector();
                for (int i = 0; i < apdat_.itemData_.Length; i++)
                {
                    ItemData d = apdat_.itemData_[i];
                    // An item is listed when its slot is not null, its category carries FLAG_SALE,
                    // its state is found and its saleNum_ is not zero.
                    if (d == null || !d.CheckCategory(CategoryData.FLAG_SALE) || d.state_ != ItemData.STATE_FINDED)
                        continue;
                    if (d.saleNum_ == 0)
                        continue;
                    ary1_.AddElement(new JInteger(i));
                }
                // list2_ is sized to the whole item table, not to the filtered list in ary1_.
                list2_ = new int[apdat_.itemData_.Length];

                // The merchant entry event runs only while CheckAlreadyEvent reports it has not
                // yet happened.
                if (!apdat_.CheckAlreadyEvent(AppData.EVENT_MERCHANT_IN))
                    apdat_.ExecEvent(AppData.EVENT_MERCHANT_IN, null, null);
            }
            else if (type_ == TYPE_INVEST_LIST)
            {
                // Three passes group investments by state: executing first, then developing, then
                // found. Each group keeps table order, and other states are left out.
                for (int i = 0; i < apdat_.investData_.Length; i++)
                {
                    InvestData d = apdat_.investData_[i];
                    if (d.state_ == InvestData.STATE_EXECUTE)
                        vct.AddElement(new JInteger(i));
                }
                for (int i = 0; i < apdat_.investData_.Length; i++)
                {
                    InvestData d = apdat_.investData_[i];
                    if (d.state_ == InvestData.STATE_DEVELOP)
                        vct.AddElement(new JInteger(i));
                }
                for (int i = 0; i < apdat_.investData_.Length; i++)
                {
                    InvestData d = apdat_.investData_[i];
                    if (d.state_ == InvestData.STATE_FINDED)
                        vct.AddElement(new JInteger(i));
                }
                list1_ = apdat_.IntegerVectorToIntAry(vct);
                // As with purchases, list2_ covers the whole investment table, not just the listed
                // entries.
                list2_ = new int[apdat_.investData_.Length];
            }
            else if (type_ == TYPE_GUIDE_BOOK)
            {
                // Publish's result is kept in qlist1_; the prize branch reads qlist1_ without
                // assigning it.
                qlist1_ = guideBook_.Publish();
            }

            // 施設利用
            else if (type_ == TYPE_USE_FACILITY)
            {
                // This branch reads mapchip_, item_ and chipModel_ without null checks; b supplies
                // the bonus totals used further down.
                Building b = mapchip_.GetBuilding(true);
                // effectIndex selects the item's effect row for this model; -1 skips the effect
                // loop, so both gains stay 0.
                int effectIndex = item_.SearchFacility(chipModel_.id_);

                Vector affinityGains = new Vector();
                Vector efficacyGains = new Vector();
                int mood = 0;

                // list1_[0] collects the earnings gain and list1_[1] the satisfaction gain.
                list1_ = new int[2];
                if (effectIndex != -1)
                {
                    for (int i = 0; i < item_.useEffect_[effectIndex].Length; i++)
                    {
                        int[] effs = item_.useEffect_[effectIndex][i];
                        // Each effect is a {target, value} pair: -1 is earnings and -2
                        // satisfaction, 0 to 999 a customer zone affinity, 1000 to 1999 an
                        // efficacy and 2000 to 2999 mood; larger targets have no effect.
                        int v = effs[1];
                        // Non-negative targets apply only on the first use of this item on this
                        // model; later uses give only the earnings and satisfaction effects.
                        if (effs[0] >= 0 && chipModel_.itemUseNum_[item_.id_] > 0)
                            continue;

                        // 無限ではない場合
                        if (!item_.Check(ItemData.FLAG_INFINITY))
                        {
                            // Each earlier use scales the value by 75/100 with truncation, so 1000
                            // after two uses becomes 750, then 562. Because other targets are
                            // skipped on repeat uses, this decay only reaches earnings and
                            // satisfaction.
                            for (int j = 0; j < chipModel_.itemUseNum_[item_.id_]; j++)
                                v = v * 75 / 100;
                        }

                        // 価格は10の位で切り捨て
                        if (effs[0] == -1)
                            v = (v / 10) * 10;

                        // For earnings the value was cut to whole tens, so 562 becomes 560. A
                        // later effect with the same target overwrites, rather than adds to, its
                        // slot.
                        if (effs[0] == -1)
                            list1_[0] = v;
                        else if (effs[0] == -2)
                            list1_[1] = v;

                        else
                        {
                            int n = effs[0];
                            if (n < 1000)
                            {
                                // 客層好感度
                                v = AppData.ClampMax(v, ChipModel.AFFINITY_MAX - chipModel_.customerZoneAffinity_[n]);
                                // The gain was capped so that affinity cannot pass AFFINITY_MAX; a
                                // zone already at the maximum gives 0 and is skipped.
                                if (v == 0)
                                    continue;
                                int s = chipModel_.customerZoneAffinity_[n] + v;
                                // An affinity gain that stays inside the current AFFINITY_UNIT
                                // band is applied silently here. One that crosses into the next
                                // band is not applied; it is queued in affinityGains to be shown instead.
                                // For example, if the unit were 100, 180 + 15 stays in band 1 and
                                // is applied, while 180 + 30 reaches band 2 and is listed.
                                if ((chipModel_.customerZoneAffinity_[n] / ChipModel.AFFINITY_UNIT)
                                         == (s / ChipModel.AFFINITY_UNIT))
                                    chipModel_.customerZoneAffinity_[n] = s;

                                else
                                    affinityGains.AddElement(new int[] { n % 1000, v });
                            }
                            else if (n < 2000)
                            {
                                // 効能
                                v = AppData.ClampMax(v, EfficacyData.RANK_MAX - chipModel_.efficacies_[n % 1000]);
                                // The gain is capped at RANK_MAX minus the current rank, and a
                                // zero gain is still listed while the efficacy is unfound.
                                // Efficacy gains are only recorded; efficacies_ is not changed in
                                // this method.
                                if (v == 0 && apdat_.efficacyData_[n % 1000].state_ != EfficacyData.STATE_UNFINDED)
                                    continue;
                                efficacyGains.AddElement(new int[] { n % 1000, v });
                            }
                            else if (n < 3000)
                            {
                                // 雰囲気
                                mood = v;
                            }

                        }
                    }
                }
                // 施設利用
                if (list1_[0] > 0)
                {
                    // When the gain would push earnings plus bonus past earningsMax_, the room
                    // left is granted in full and only a fifth of the excess is added. Current
                    // 900, max 1000 and gain 300 grant 100 + 200/5 = 140.
                    int n = chipModel_.earnings_ + chipModel_.bonusEarnings_; // 現在の値
                    int m = chipModel_.earningsMax_; // 最大値
                    int add = list1_[0]; // 追加分
                    if (n + add > m)
                    {
                        // ClampMin keeps the room at 0 when the total is already past the maximum,
                        // so only a fifth of the gain is then granted.
                        int granted = AppData.ClampMin(m - n, 0);
                        granted += (add - granted) / 5;
                        list1_[0] = granted;
                        add -= granted;
                    }
                }

                // 最大値を超えているかどうか
                list1_[0] = AppData.ClampMax(list1_[0],
                    chipModel_.earnings_ + chipModel_.bonusEarnings_);
                // The earnings gain was also capped at the model's current earnings_ plus
                // bonusEarnings_, and satisfaction is capped the same way against its own sum.
                list1_[1] = AppData.ClampMax(list1_[1],
                    chipModel_.satisfaction_ + chipModel_.bonusSatisfaction_);

                // list3_ holds totals as reported by the building: indices 0 and 1 are read before
                // the bonuses grow and 2 and 3 after, so these lines must stay in this order.
                list3_ = new int[4];
                list3_[0] = chipModel_.earnings_ + b.GetBonusEarnings();
                list3_[1] = chipModel_.satisfaction_ + b.GetBonusSatisfaction();
                chipModel_.bonusEarnings_ += list1_[0];
                chipModel_.bonusSatisfaction_ += list1_[1];
                list3_[2] = chipModel_.earnings_ + b.GetBonusEarnings();
                list3_[3] = chipModel_.satisfaction_ + b.GetBonusSatisfaction();
                // The shown gains are recomputed from the building's before and after totals
                // instead of taken from the amounts added to the model.
                list1_[0] = list3_[2] - list3_[0];
                list1_[1] = list3_[3] - list3_[1];

                // 効能
                ary1_ = new Vector();
                // ary1_ alternates a page id (JInteger) with an int[][] of {index, gain} rows:
                // efficacy, then affinity, then mood, each only when present.
                if (efficacyGains.Size() > 0)
                {
                    int[][] r = new int[efficacyGains.Size()][];
                    for (int i = 0; i < r.Length; i++)
                        r[i] = (int[])efficacyGains.ElementAt(i);
                    ary1_.AddElement(new JInteger(BUILDINFOPAGE_EFFICACY));
                    ary1_.AddElement(r);
                }

                // 好感度
                if (affinityGains.Size() > 0)
                {
                    int[][] r = new int[affinityGains.Size()][];
                    for (int i = 0; i < r.Length; i++)
                        r[i] = (int[])affinityGains.ElementAt(i);
                    ary1_.AddElement(new JInteger(BUILDINFOPAGE_AFFINITY));
                    ary1_.AddElement(r);
                }
                
                // 雰囲気
                if (mood > 0)
                {
                    ary1_.AddElement(new JInteger(BUILDINFOPAGE_MOOD));
                    // Mood becomes a single {0, mood} row. Only the last mood effect seen is kept,
                    // and a zero or negative mood is not listed.
                    ary1_.AddElement(new int[][] { new int[] { 0, mood } });
                }

                // The use count rises only after the effects are computed, so this use was decayed
                // by the earlier count; the ClampMax at 99 keeps it within the sbyte range.
                chipModel_.itemUseNum_[item_.id_] = 
                    (sbyte)AppData.ClampMax(chipModel_.itemUseNum_[item_.id_] + 1, 99);
                item_.useNum_++;

                // This is the same seven-slot efficacy index list as on the bath info page.
                list2_ = new int[7];
                // 所有情報
                int idx = 0;
                for (int i = 0; i < list2_.Length; i++)
                {
                    if (idx < apdat_.efficacyData_.Length)
                        list2_[i] = idx;
                    else
                        list2_[i] = -1;
                    idx++;
                }
            }
            else if (type_ == TYPE_COME_INVITE_CUSTOMER)
            {
                resEvents_ = new ResourceManager[EVENT_END];
                // The invited-customer arrival plays EVENT_REPORT_START.
                eventIds_ = new int[] { EVENT_REPORT_START };
                SetEvent(0);
            }
            else if (type_ == TYPE_INVEST_INFO)
            {
                vct = new Vector();
                // 投資情報
                for (int i = 0; i < apdat_.investData_.Length; i++)
                {
                    // Only found investments are listed. page_ becomes invest_'s position among
                    // them and is left unchanged when invest_ is not among them.
                    if (apdat_.investData_[i].state_ != InvestData.STATE_FINDED)
                        continue;
                    if (invest_ == apdat_.investData_[i])
                        page_ = vct.Size();
                    vct.AddElement(new JInteger(i));
                }
                list1_ = apdat_.IntegerVectorToIntAry(vct);
            }
            else if (type_ == TYPE_UPKEEP)
            {
                // keeps counts placed buildings per chip model. Null models, models with no placed
                // building and models with zero upkeep are left at 0.
                int[] keeps = new int[apdat_.chipModels_.Length];
                for (int i = 0; i < apdat_.chipModels_.Length; i++)
                {
                    // 維持費なし || 建造が存在しない || 何故かnull
                    if (apdat_.chipModels_[i] == null || apdat_.map_.modelTable_[i].Size() == 0 ||
                        apdat_.chipModels_[i].upkeep_ == 0)
                        continue;
                    keeps[i] += apdat_.map_.modelTable_[i].Size();
                }
                ary1_ = new Vector();
                for (int i = 0; i < keeps.Length; i++)
                {
                    // 数なし
                    if (keeps[i] == 0)
                        continue;
                    // 建造数増加分
                    value1_ += keeps[i];
                    // value1_ sums building counts and value2_ total upkeep; both are added to
                    // here, not reset. Each row is {model index, count, count times upkeep}, so 4
                    // buildings at 30 give {i, 4, 120}.
                    value2_ += apdat_.chipModels_[i].upkeep_ * keeps[i];
                    ary1_.AddElement(new int[]{i, keeps[i], apdat_.chipModels_[i].upkeep_ * keeps[i]});
                }
                // Rows are bubble-sorted by their model's sort_, ascending.
                for (int i = 0; i < ary1_.Size() - 1; i++)
                {
                    for (int j = ary1_.Size() - 1; j > i; j--)
                    {
                        int[] ar1 = (int[])ary1_.ElementAt(j - 1);
                        int[] ar2 = (int[])ary1_.ElementAt(j);
                        
                        // ソート
                        if (apdat_.chipModels_[ar1[0]].sort_ > apdat_.chipModels_[ar2[0]].sort_)
                        {
                            ary1_.SetElementAt(ar2, j - 1);
                            ary1_.SetElementAt(ar1, j);
                        }
                    }
                }

            }
            else if (type_ == TYPE_PRIZE)
            {
                resEvents_ = new ResourceManager[EVENT_END];

                ary1_ = new Vector();
                // The guide book name fills <0> in the first line; every guide book except
                // ID_CHOUNAI gets the extra prefix.
                string str = LT("<co=0066cc><0></co>で\n<co=0066cc>1位</co>を獲得しました!!", guideBook_.name_);
                if(guideBook_.id_ != GuideBookData.ID_CHOUNAI)
                		str = LT("ついに、") + str;
                ary1_.AddElement(str);
                // The prize amount is the second value of qlist1_'s first row, formatted as yen.
                ary1_.AddElement(LT("すばらしいトロフィーと<br>賞金 <co=0066cc><0></co>そして副賞が<br>贈呈されます!!", YEN("円", qlist1_[0][1])));

                eventIds_ = new int[] { EVENT_PRIZE };
                // Main.jingle_ is cleared and the volume set to 0 before the prize event starts.
                Main.jingle_ = null;
                SoundPlayer.GetInstance().SetVolume(0, 0);
                SetEvent(0);
            }
            else if (type_ == TYPE_FACILITY_GROUP_LIST)
            {
                vct = new Vector();

                for (int i = 0; i < apdat_.chipModels_.Length; i++)
                {
                    ChipModel c = apdat_.chipModels_[i];
                    // チップモデルがnull || 表示フラグがない || 建造できない || 建造していない
                    if (c == null || !c.Check(ChipModel.FLAG_VISIT) || !c.Check(ChipModel.FLAG_BUILD_ENABLE)
                        || apdat_.map_.modelTable_[i].Size() <= 0)
                        continue;
                    // 女湯・男湯の場合
                    if (c.id_ == AppData.CHIP_BATH_FEMALE_H || c.id_ == AppData.CHIP_BATH_MALE_H)
                        continue; // 無いだYO...
                    // Kept models are visitable and buildable, with at least one placed building,
                    // excluding the two _H bath models.
                    vct.AddElement(new JInteger(i));
                }
                // A leading -1 entry is added only when at least one model was kept, so an empty
                // result stays empty.
                if (vct.Size() > 0)
                    vct.InsertElementAt(new JInteger(-1), 0);

                // 施設順にソート
                list1_ = apdat_.IntegerVectorToIntAry(vct);
                // Sorting starts at index 1, so the -1 entry stays first and models follow in
                // ascending sort_.
                for (int i = 1; i < list1_.Length - 1; i++)
                {
                    for (int j = list1_.Length - 1; j > i; j--)
                    {
                        int sortPrev = apdat_.chipModels_[list1_[j-1]].sort_;
                        int sortNext = apdat_.chipModels_[list1_[j]].sort_;
                        if (sortPrev > sortNext)
                        {
                            int no = list1_[j];
                            list1_[j] = list1_[j - 1];
                            list1_[j - 1] = no;
                        }
                    }
                }
            }
            else if (type_ == TYPE_FACILITY_LIST)
            {
                ary1_ = new Vector();

                // Without chipModel_, every visitable, buildable building on the map is listed.
                // With one, that model's buildings are listed, plus those of the matching _H table
                // for the male and female baths.
                if (chipModel_ == null)
                {
                    for (int i = 0; i < apdat_.map_.buildings_.Size(); i++)
                    {
                        Building b = (Building)apdat_.map_.buildings_.ElementAt(i);
                        if (b.Check(ChipModel.FLAG_VISIT) && b.Check(ChipModel.FLAG_BUILD_ENABLE))
                            ary1_.AddElement(b);
                    }
                }
                else
                {
                    for (int i = 0; i < apdat_.map_.modelTable_[chipModel_.id_].Size(); i++)
                    {
                        ary1_.AddElement(apdat_.map_.modelTable_[chipModel_.id_].ElementAt(i));
                    }
                    // 男湯ならば女湯がある 女湯ならば男湯がある
                    Vector t = null;
                    if (chipModel_.id_ == AppData.CHIP_BATH_MALE)
                        t = apdat_.map_.modelTable_[AppData.CHIP_BATH_MALE_H];
                    if (chipModel_.id_ == AppData.CHIP_BATH_FEMALE)
                        t = apdat_.map_.modelTable_[AppData.CHIP_BATH_FEMALE_H];
                    if (t != null)
                    {
                        for (int i = 0; i < t.Size(); i++)
                        {
                            ary1_.AddElement(t.ElementAt(i));
                        }
                    }

                }

                // Buildings are bubble-sorted by mood_, highest first; equal moods keep their
                // gathering order.
                for (int i = 0; i < ary1_.Size() - 1; i++)
                {
                    for (int j = ary1_.Size() - 1; j > i; j--)
                    {
                        Building c1 = (Building)ary1_.ElementAt(j - 1);
                        Building c2 = (Building)ary1_.ElementAt(j);
                        if (c1.mood_ < c2.mood_)
                        {
                            object o = ary1_.ElementAt(j);
                            ary1_.SetElementAt(ary1_.ElementAt(j - 1), j);
                            ary1_.SetElementAt(o, j - 1);
                        }
                    }
                }
            }
            else if (type_ == TYPE_LODGING_GROUP_LIST)
            {
                // guestCounts counts, per character index, customers with no groupParent_,
                // lodgingDaysMax_ above 0 and a home_ set.
                int[] guestCounts = new int[apdat_.characters_.Length];
                for (int i = 0; i < apdat_.humans_.Size(); i++)
                {
                    Human h = (Human)apdat_.humans_.ElementAt(i);
                    if (h.type_ == Human.TYPE_CUSTOMER && h.groupParent_ == null &&
                        h.lodgingDaysMax_ > 0 && h.home_ != null)
                        guestCounts[h.characterIndex_]++;
                }
                vct = new Vector();
                for (int i = 0; i < guestCounts.Length; i++)
                {
                    if (guestCounts[i] > 0)
                        vct.AddElement(new JInteger(i));
                }
                list1_ = apdat_.IntegerVectorToIntAry(vct);
                // Non-special characters keep ascending index order, specials move after them, and
                // specials are ordered by gender_ and then age_, both ascending.
                for (int i = 0; i < list1_.Length - 1; i++)
                {
                    for (int j = list1_.Length - 1; j > i; j--)
                    {
                        Character c1 = apdat_.characters_[list1_[j - 1]];
                        Character c2 = apdat_.characters_[list1_[j]];
                        bool change = false;
                        // 特別客は後ろへ
                        if (c1.Check(Character.FLAG_SPECIAL) && !c2.Check(Character.FLAG_SPECIAL))
                            change = true;

                        // 特別客の男女年齢比較
                        if (c1.Check(Character.FLAG_SPECIAL) && c2.Check(Character.FLAG_SPECIAL))
                        {
                            if (c1.gender_ > c2.gender_)
                                change = true;
                            if (c1.gender_ == c2.gender_ && c1.age_ > c2.age_)
                                change = true;
                        }

                        if (change)
                        {
                            int no = list1_[j];
                            list1_[j] = list1_[j - 1];
                            list1_[j - 1] = no;
                        }
                    }
                }
                // list2_ runs parallel to list1_ and holds each listed character's count.
                list2_ = new int[list1_.Length];
                for (int i = 0; i < list1_.Length; i++)
                    list2_[i] = guestCounts[list1_[i]];

            }
            else if (type_ == TYPE_LODGING_LIST)
            {
                vct = new Vector();
                for (int i = 0; i < apdat_.humans_.Size(); i++)
                {
                    Human h = (Human)apdat_.humans_.ElementAt(i);
                    // The filter matches the group list, limited to characterIndex_ equal to
                    // chara_.id_, so chara_ must be set. list1_ holds indices into humans_.
                    if (h.type_ == Human.TYPE_CUSTOMER && h.groupParent_ == null &&
                        h.lodgingDaysMax_ > 0 && h.home_ != null && h.characterIndex_ == chara_.id_)
                        vct.AddElement(new JInteger(i));
                }
                list1_ = apdat_.IntegerVectorToIntAry(vct);
            }
            else if (type_ == TYPE_MOOD_TOP10)
            {
                vct = new Vector();
                // Candidates are buildings whose model has both FLAG_BUILD_ENABLE and FLAG_VISIT,
                // kept as indices into map_.buildings_.
                for (int i = 0; i < apdat_.map_.buildings_.Size(); i++)
                {
                    Building b = (Building)apdat_.map_.buildings_.ElementAt(i);
                    ChipModel c = b.GetModel(true);
                    if (!c.Check(ChipModel.FLAG_BUILD_ENABLE))
                        continue;
                    if (!c.Check(ChipModel.FLAG_VISIT))
                        continue;
                    vct.AddElement(new JInteger(i));
                }
                int[] buildingIdx = apdat_.IntegerVectorToIntAry(vct);
                // Indices are bubble-sorted by their building's mood_, highest first.
                for (int i = 0; i < buildingIdx.Length - 1; i++)
                {
                    for (int j = buildingIdx.Length - 1; j > i; j--)
                    {
                        Building c1 = (Building)apdat_.map_.buildings_.ElementAt(buildingIdx[j - 1]);
                        Building c2 = (Building)apdat_.map_.buildings_.ElementAt(buildingIdx[j]);
                        if (c1.mood_ < c2.mood_)
                        {
                            int no = buildingIdx[j];
                            buildingIdx[j] = buildingIdx[j - 1];
                            buildingIdx[j - 1] = no;
                        }
                    }
                }
                // Only the first ten are kept: 14 candidates give 10 and 3 give 3.
                list1_ = new int[AppData.ClampMax(buildingIdx.Length, 10)];
                for (int i = 0; i < list1_.Length; i++)
                    list1_[i] = buildingIdx[i];

            }
            else if (type_ == TYPE_DICTIONARY)
            {
                // list1_ is rebuilt from found combinations only when it is null, so a list set
                // before Init is kept.
                if (list1_ == null)
                {
                    for (int i = 0; i < apdat_.combinationData_.Length; i++)
                    {
                        if (apdat_.combinationData_[i].state_ == CombinationData.STATE_FINDED)
                            vct.AddElement(new JInteger(i));
                    }
                    list1_ = apdat_.IntegerVectorToIntAry(vct);
                }
                list2_ = new int[apdat_.combinationData_.Length];
                // value2_ starts equal to value1_, and frame_ becomes value1_ times
                // DICTIONARY_SPEED, overriding the reset at the top.
                value2_ = value1_;
                frame_ = value1_ * DICTIONARY_SPEED;
            }
            else if (type_ == TYPE_SORT_MENU)
            {
                AddMenu(MENU_SORT_POPULARITY, MENUSTATE_ENABLE);
                AddMenu(MENU_SORT_MOOD, MENUSTATE_ENABLE);
                AddMenu(MENU_SORT_CHARGE, MENUSTATE_ENABLE);
                AddMenu(MENU_SORT_VISITOR, MENUSTATE_ENABLE);
                AddMenu(MENU_SORT_PROFIT, MENUSTATE_ENABLE);
                x_ = 0;
                // The menu is anchored above the bottom: 25 per entry, plus 3, plus a 14 margin.
                // With five entries its top sits 142 above the game height.
                y_ = view_.GetGameHeight() - (menus_.Length * 25 + 3) - 14;
                list2_ = new int[5];
            }
            return true;
        }
    }
}
