using System.Text;
using CommonMP.HYSSOP.CoreImpl.HSTools;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA
{
   /// <summary>
   /// データベースのログ（名前と値の組を添えて ONLINE レベルへ）
   /// </summary>
   public static class HySDBALog
   {
      /// <summary>
      /// ログを出力する
      /// </summary>
      /// <param name="sClassName">クラス</param>
      /// <param name="sMethodName">メソッド</param>
      /// <param name="sMessage">メッセージ</param>
      /// <param name="csNameValuePairs">名前, 値, 名前, 値 …</param>
      public static void WriteOnline(string sClassName, string sMethodName, string sMessage, params object[] csNameValuePairs)
      {
         StringBuilder csLine = new StringBuilder(sMessage);
         for (int iIdx = 0; iIdx + 1 < csNameValuePairs.Length; iIdx += 2)
         {
            csLine.Append(" " + csNameValuePairs[iIdx] + "=" + csNameValuePairs[iIdx + 1]);
         }
         HySLog.LogOut(HySLog.ONLINE, sClassName, sMethodName, csLine.ToString());
      }
   }
}
