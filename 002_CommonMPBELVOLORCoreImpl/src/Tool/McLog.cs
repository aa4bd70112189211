/*
 * Writes model-calculation debug lines through HySLog at DEBUG level, with the simulation time and
 * element ID placed in front.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;

namespace CommonMP.BELVOLOR.CoreImpl.Tool
{
    /// <summary>
    /// モデル計算のデバッグログ（計算時刻と要素IDを付けて HySLog の DEBUG へ）
    /// </summary>
    public static class McLog
    {
        /// <summary>システム（フレームワーク）のログのクラス名</summary>
        public const string SYSTEM = "SYSTEM";

        /// <summary>
        /// デバッグログを出力する
        /// </summary>
        public static void DebugOut(HySTime csSimTime, HySIdentifier csID, string sClassName, string sMethodName, string sMessage)
        {
            // The log source becomes "t=" plus the TotalSec() text, then the ID, then
            // Class::Method. A null csSimTime leaves "t=" empty, and a null csID adds nothing.
            HySLog.LogOut(HySLog.DEBUG, "t=" + (csSimTime == null ? "" : csSimTime.TotalSec().ToString()) + " " + csID + " " + sClassName + "::" + sMethodName, sMessage);
        }
    }
}
