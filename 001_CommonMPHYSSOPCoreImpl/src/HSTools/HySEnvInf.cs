/*
 * Gives the home, data and database directories, all derived from the current working directory.
 * It also looks up key=value settings from a configuration file under that home. Settings are read
 * on the first lookup and cached in a table, along with the home they came from. When the working
 * directory changes, the next lookup clears the cache and rereads the file under the new home.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
   /// <summary>
   /// 環境情報。ホームディレクトリは起動時のカレントディレクトリ、
   /// 設定は ホーム\conf\HySEnvInf.cfg の「キー=値」行（#始まりはコメント）。
   /// </summary>
   public static class HySEnvInf
   {
      /// <summary>設定ファイル名</summary>
      public static readonly string ENV_FILE = @"\conf\HySEnvInf.cfg";

      /// <summary>
      /// This is the home whose settings are in m_csEnvTbl. It is null until the first lookup, so
      /// the first call always loads the file.
      /// </summary>
      private static string m_sLoadedHome;
      private static Hashtable m_csEnvTbl = new Hashtable();

      /// <summary>
      /// ホームディレクトリを取得する
      /// </summary>
      public static HySString GetHomeDirectory()
      {
         return new HySString(Directory.GetCurrentDirectory());
      }
      /// <summary>
      /// データホームディレクトリ（ホーム\DataHome）を取得する
      /// </summary>
      public static HySString GetDataHomeDirectory()
      {
         return GetHomeDirectory() + new HySString(@"\DataHome");
      }
      /// <summary>
      /// データベースディレクトリ（ホーム\DB）を取得する
      /// </summary>
      public static HySString GetDBDirectory()
      {
         return GetHomeDirectory() + new HySString(@"\DB");
      }
      /// <summary>
      /// 設定値を取得する（設定なしは null）
      /// </summary>
      /// <param name="csKey">キー</param>
      public static HySString GetEnvInf(HySString csKey)
      {
         lock (m_csEnvTbl)
         {
            string sHome = GetHomeDirectory().ToString();
            // The file is reloaded only when the working directory differs from the one last
            // loaded. Edits to the file under an unchanged home are not seen.
            if (sHome != m_sLoadedHome)
            {
               m_csEnvTbl.Clear();
               m_sLoadedHome = sHome;
               string sFile = sHome + ENV_FILE;
               // If the file is missing, the table stays empty and every key returns null.
               if (File.Exists(sFile))
               {
                  foreach (string sLine in File.ReadAllLines(sFile, Encoding.UTF8))
                  {
                     int iPos = sLine.IndexOf('=');
                     // Lines starting with # or without '=' are skipped. The split is at the first
                     // '=', so a=b=c gives key a and value b=c, both trimmed. A later duplicate
                     // key overwrites an earlier one.
                     if (sLine.StartsWith("#") || iPos < 0)
                     {
                        continue;
                     }
                     m_csEnvTbl[sLine.Substring(0, iPos).Trim()] = sLine.Substring(iPos + 1).Trim();
                  }
               }
            }
            // The as cast yields null for a key that is not in the table.
            string sValue = m_csEnvTbl[csKey.ToString()] as string;
            return sValue == null ? null : new HySString(sValue);
         }
      }
   }
}
