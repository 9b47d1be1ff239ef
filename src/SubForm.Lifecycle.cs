using game;
using kairo;
using kairo.unity.ui;
using main;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// 脱出するなら戻り値TRUE
        /// </summary>
        /// <returns></returns>
        public override bool Finish()
        {
            base.Finish();

            // Frees the loaded resources from last to first and clears each slot, so a second
            // Finish finds null and skips this, as it skips the delayed event cleared below.
            if (resEvents_ != null)
            {
                for (int i = resEvents_.Length - 1; i >= 0; i--)
                {
                    if (resEvents_[i] != null)
                        resEvents_[i].Dispose();
                    resEvents_[i] = null;
                }
                resEvents_ = null;
            }
            // The ride-along character is written to the save before the delayed script runs, so
            // the script sees the new value. A pending delayed event runs only here, after the
            // resources are freed.
            if (delayEvent_ != null)
            {
                apdat_.save_.ints[main.AppData.SAVEI_RIDE_TALK_CHARA] = delayEvent_.rideChara_;
                apdat_.ExecuteScript(apdat_.GetDelayScript(delayEvent_.delayId_), true, delayEvent_.args_, delayEvent_.argi_, delayEvent_.line_);
                delayEvent_ = null;
            }

            // Always true, so closing always counts as leaving.
            return true;
        }

        public override bool Resume()
        {
            base.Resume();

            return true;
        }

    }
}
