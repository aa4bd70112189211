/*
 * Collects the results of a structure check as text. Each message becomes one line, which is added
 * to an in-memory buffer, written to the online log and counted if its level is ERROR. The three
 * convenience adders only fix the level and wrap the string before they call AddCheckData. As a
 * result, check errors and simulation errors go into one shared count. GetErrorNum returns that
 * count, and ToString returns every line in the order it was added.
 */
using System.Text;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Data.StructInfo
{
    /// <summary>
    /// モデル構造チェックの結果：メッセージを１行ずつ記録してログにも出し、エラー数を数える
    /// </summary>
    public class McStructCheckData : McStructErrorInfo
    {
        /// <summary>メッセージ</summary>
        protected StringBuilder m_csMessage = new StringBuilder();
        /// <summary>エラー数</summary>
        protected long m_lErrorNum;

        /// <summary>メッセージを追加する</summary>
        public void AddCheckData(HySIdentifier csID, HySObjectKind csKind, McDefine.MessageLevel eLevel, HySString csMessage)
        {
            // The line is level, identifier, kind and message joined by single spaces, each turned
            // to text by string concatenation, so a null part becomes empty text.
            string sLine = eLevel + " " + csID + " " + csKind + " " + csMessage;
            m_csMessage.AppendLine(sLine);
            HySLog.LogOut(HySLog.ONLINE, "McStructCheckData", sLine);
            // Warnings and other levels are stored and logged but leave the error count unchanged.
            if (eLevel == McDefine.MessageLevel.ERROR)
            {
                m_lErrorNum++;
            }
        }
        /// <summary>エラーを追加する</summary>
        public void AddCheckErrorData(HySIdentifier csID, HySObjectKind csKind, string sMessage)
        {
            AddCheckData(csID, csKind, McDefine.MessageLevel.ERROR, new HySString(sMessage));
        }
        /// <summary>計算時のエラーを追加する</summary>
        public void AddSimuErrorData(HySIdentifier csID, HySObjectKind csKind, string sMessage)
        {
            AddCheckData(csID, csKind, McDefine.MessageLevel.ERROR, new HySString(sMessage));
        }
        /// <summary>警告を追加する</summary>
        public void AddCheckWarningData(HySIdentifier csID, HySObjectKind csKind, string sMessage)
        {
            AddCheckData(csID, csKind, McDefine.MessageLevel.LV_WARNING, new HySString(sMessage));
        }
        /// <summary>エラー数を取得する</summary>
        public long GetErrorNum()
        {
            return m_lErrorNum;
        }
        /// <summary>全メッセージ（１行ずつ）</summary>
        public override string ToString()
        {
            return m_csMessage.ToString();
        }
    }
}
