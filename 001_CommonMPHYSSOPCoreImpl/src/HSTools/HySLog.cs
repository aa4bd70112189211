using System;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
   /// <summary>
   /// ログ出力（標準出力へ、レベル名を付けて一行ずつ）
   /// </summary>
   public static class HySLog
   {
      /// <summary>運用時ログ</summary>
      public static readonly long ONLINE = 1;
      /// <summary>試運転時ログ</summary>
      public static readonly long TRIAL_RUN = 2;
      /// <summary>デバッグログ</summary>
      public static readonly long DEBUG = 3;
      /// <summary>システムデバッグログ</summary>
      public static readonly long SYSTEM_DEBUG = 4;

      private static readonly string[] LEVEL_NAME = { "", "ONLINE", "TRIAL_RUN", "DEBUG", "SYSTEM_DEBUG" };
      private static readonly object m_csLock = new object();

      /// <summary>
      /// ログを出力する
      /// </summary>
      /// <param name="lLevel">ログレベル</param>
      /// <param name="sMsg">メッセージ</param>
      public static void LogOut(long lLevel, string sMsg)
      {
         lock (m_csLock)
         {
            Console.Out.WriteLine("[" + LEVEL_NAME[lLevel] + "] " + sMsg);
         }
      }
      /// <summary>
      /// ログを出力する
      /// </summary>
      /// <param name="lLevel">ログレベル</param>
      /// <param name="sWhere">出力箇所</param>
      /// <param name="sMsg">メッセージ</param>
      public static void LogOut(long lLevel, string sWhere, string sMsg)
      {
         LogOut(lLevel, sWhere + " " + sMsg);
      }
      /// <summary>
      /// ログを出力する
      /// </summary>
      /// <param name="lLevel">ログレベル</param>
      /// <param name="sClass">クラス</param>
      /// <param name="sMethod">メソッド</param>
      /// <param name="sMsg">メッセージ</param>
      public static void LogOut(long lLevel, string sClass, string sMethod, string sMsg)
      {
         LogOut(lLevel, sClass + "::" + sMethod + " " + sMsg);
      }
   }
}
