/*
 * Keeps a queue of script commands, each an int array whose first element is a command code
 * followed by its arguments, and drives the per-frame game update. The AddCommand methods append
 * entries; Script() consumes scene toggles one after another and stops after the first wait, event
 * or special entry. Update() handles debug and soft-key shortcuts, runs UpdateFrame once or
 * several times depending on speed settings, then autosaves if needed. SetCursor clamps the stored
 * cursor to the map view and centres the camera on it.
 */
using kairo.unity.ui;
using kairo.unity.form;
using kairo.common;
using kairo.common.cfg;
using main;
using game;

namespace form {
public partial class GameForm : MyFormBase {

    /// <summary>
    /// スクリプトの先頭のデータを取得。スクリプト無ければ<c>null</c>
    /// </summary>
    public int[] GetFirstScript() {
        // Returns null on an empty queue, so callers must check before indexing; Script() only
        // calls this while the queue is non-empty.
        if (script_.Size() == 0) {
            return null;
        }
        // Every entry is added as an int[] by the AddCommand methods, so the cast holds for them.
        return (int[])script_.FirstElement();
    }

    /// <summary>
    /// スクリプトをクリア
    /// </summary>
    public void ClearScript() {
        script_.RemoveAllElements();
    }

    /// <summary>
    /// スクリプトにウェイトを追加
    /// </summary>
    public void AddCommandWait(int wait) {
        script_.AddElement(new int[]{SCR_WAIT, wait});
    }

    /// <summary>
    /// スクリプトにイベントを追加
    /// </summary>
    public void AddCommandEvent(int evtId) {
        script_.AddElement(new int[]{SCR_EVENT, evtId});
    }

    /// <summary>
    /// スクリプトにシーン有効化/無効化を追加
    /// </summary>
    public void AddCommandScene(int on) {
        // Script() treats only 1 as enabling; any other value, including 0, disables scene mode.
        script_.AddElement(new int[]{SCR_SCENE, on});
    }

    /// <summary>
    /// スクリプトに特殊コマンドを追加
    /// </summary>
    /// <param name="arg">引数</param>
    public void AddCommandSpecial(int[] arg) {
        if (arg == null) {
            arg = new int[0];
        }
        // Example: arg {0, 3} gives {SCR_SPECIAL, 0, 3}; a null or empty arg gives the single
        // element {SCR_SPECIAL}.
        int[] scr = new int[arg.Length + 1];
        scr[0] = SCR_SPECIAL;
        if (arg.Length > 0) {
            java.lang.JSystem.Arraycopy(arg, 0, scr, 1, arg.Length);
        }
        script_.AddElement(scr);
    }

    /// <summary>
    /// スクリプト実行
    /// </summary>
    public void Script() {
        while (script_.Size() > 0) {

            int[] curr;
            curr = GetFirstScript();
            int command = curr[0];
            if (command == SCR_WAIT) {
                // ウェイト
                // サブフォームを作って積む
                Push(SubForm.MakeWait(curr[1]));
                // The break after removing the entry leaves the rest of the queue for a later call
                // to Script().
                script_.RemoveElementAt(0);
                break;
            }
            else if (command == SCR_EVENT) {

                // The saved player name string is passed to the event along with its id.
                apdat_.ExecEvent(curr[1], apdat_.save_.strs[AppData.SAVES_NAME], null);
                script_.RemoveElementAt(0);
                break;
            }
            else if (command == SCR_SCENE) {
                sceneMode_ = (curr[1] == 1);
                script_.RemoveElementAt(0);
                // Scene toggles need no waiting, so the loop continues straight to the next entry.
                continue;
            }
            else if (command == SCR_SPECIAL) {
                // A special entry whose first argument is 0 needs a second argument, used as an
                // index into investData_. Other special entries, and one with no argument, are
                // removed without effect.
                if (curr.Length > 1 && curr[1] == 0) {
                    GuideRoomMode(apdat_.investData_[curr[2]]);
                }
                script_.RemoveElementAt(0);
                break;
            }
            // An entry with any other command code ends the loop and stays at the head of the
            // queue.
            break;
        }
    }

    public override bool Update() {
        base.Update();

        // デバッグモード
        if (Config.DEBUG) {
            // デバッグ
            if (canvas_.CheckKeyPulse(1)) {
                // Key 1 opens the debug form and skips the rest of this frame's update.
                return formMan_.Push(new DebugForm());
            }
        }

        // テスト制限のダイアログが表示された時
        if (dialog_!=null) {
            if (dialog_.dialogId_==DLGID_TESTLIMIT) {
                formMan_.RemoveAllForms();
                string pkgName = IApplication.GetCurrentApp().GetPackageName();
                // Drops the final character of the package name before building the store link.
                pkgName = java.lang.StringEx.SubstringJ(pkgName, 0, java.lang.StringEx.Length(pkgName) - 1);
                // ダウンロード促進用にマーケットを開いて終了する
                Canvas.OpenBrowser("market://details?id=" + pkgName + "&referrer=utm_source%3Dappli%26utm_medium%3Dhouse_ad%26utm_content%3D" + pkgName + "_lite%26utm_campaign%3Dbanner");
                return true;
            }
        }

        // メインループの回数
        int loop = 1;
        // Game speed setting 1 doubles the frame updates per call, but only in STATE_MAIN.
        if (apdat_.save_.ints[AppData.SAVEI_GAME_SPEED] == 1) {
            loop = 2;
        }
        if (state_ != STATE_MAIN) {
            loop = 1;
        }
        // PC(Debug)の時、shiftキーで早送り
        if (Config.DEBUG_FAST && canvas_.CheckKeyState(16)) {
            // Holding key 16 gives 20 updates per call; also holding key 32 gives 20 × 20 = 400.
            loop = 20;
            if (canvas_.CheckKeyState(32)) {
                loop *= 20;
            }
        }
        // errFunc_ stays 1 while frames run and is set back to -1 once they finish.
        errFunc_ = 1;
        errLine_ = 0;
        // タッチでメッセージを送り終了させるフラグ
        bool touchSkip = touchSkip_;
        // The touch flag is consumed here so it applies to this call only, and it forces a single
        // update.
        touchSkip_ = false;
        if (touchSkip) {
            loop = 1;
        }

        // ソフトボタン押下の処理：メインゲームメニュー
        if (apdat_.IsPushSoftLabel(AppData.SOFT_MENU)) {
            return Push(menu_);
        }
        // ソフトボタン押下の処理：セーブメニュー
        if (apdat_.IsPushSoftLabel(AppData.SOFT_SAVE)) {
            return Push(new SubForm(SubForm.TYPE_SAVE));
        }

        for (int i=0;i<loop;i++) {
            // ２回目以降はアクティブ状態の時のみ更新
            if (i==0 || Active()) {
                UpdateFrame(i, touchSkip);
            }
        }
        // セーブが必要な処理が行われたら
        if (autoSave_) {
            // Saves once after all passes, however many of them asked for it.
            apdat_.SaveGame(true);
            autoSave_=false;
        }
        errFunc_=-1;

        return true;
    }

    /**
     * カーソル位置から相対カメラ位置を求める
     */
    public void SetCursor( int x, int y ) {
        game.Map map = apdat_.map_;
        int viewRight = map.viewX_ + map.viewW_;
        int viewBottom = map.viewY_ + map.viewH_;
        apdat_.save_.ints[AppData.SAVEI_CURSOR_X] = AppData.Clamp(x, map.viewX_, viewRight - 6);
        apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] = AppData.Clamp(y, map.viewY_, viewBottom - 6);
        // Example: viewX_ 0, viewW_ 40, game width 20, x 35: cursor clamps to 34, camera 34 − 10 =
        // 24 clamps to 40 − 20 = 20.
        camX_ = AppData.Clamp(apdat_.save_.ints[AppData.SAVEI_CURSOR_X] - GetGameWidth() / 2, map.viewX_, viewRight - GetGameWidth());
        camY_ = AppData.ClampMin(apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] - GetGameHeight() / 2, map.viewY_);
        // The maximum is applied last, so if the view is shorter than the game height camY_ ends
        // up above viewY_.
        camY_ = AppData.ClampMax(camY_, viewBottom - GetGameHeight());
    }
}
}
