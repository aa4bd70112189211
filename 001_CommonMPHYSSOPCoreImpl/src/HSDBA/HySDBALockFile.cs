/*
 * Cross-process reader/writer lock: it opens a lock file in the temp folder, named from the target
 * path, and keeps the stream open until UnLock. Modify opens with no sharing and read-only opens
 * with read sharing, so readers coexist while a writer excludes everyone.
 */
using System;
using System.IO;
using System.Threading;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA
{
   /// <summary>
   /// ファイルの読み書きロック：一時フォルダのロックファイルを共有モードで開いて持つ
   /// （参照は他の参照と共存し、更新は単独）。対象ファイルは開かない。
   /// </summary>
   public class HySDBALockFile
   {
      /// <summary>
      /// ロックの種類
      /// </summary>
      public enum LockMode
      {
         /// <summary>更新（単独）</summary>
         FOR_MODIFY,
         /// <summary>参照（参照同士は共存）</summary>
         FOR_READONLY
      }

      /// <summary>ロックファイル</summary>
      protected FileStream m_csLockFile;

      /// <summary>
      /// ロックする（取れるまで約１０秒待ち、取れなければ false）
      /// </summary>
      public bool Lock(string sPath, LockMode eMode)
      {
         string sLockPath = Path.Combine(Path.GetTempPath(), "HySDBA-" + Path.GetFullPath(sPath).GetHashCode().ToString("X8") + ".lock");
         // 100 tries with a 100 ms pause between them give the roughly 10 second wait.
         for (int iTry = 0; iTry < 100; iTry++)
         {
            try
            {
               m_csLockFile = eMode == LockMode.FOR_MODIFY
                  ? new FileStream(sLockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None)
                  : new FileStream(sLockPath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read);
               return true;
            }
            catch (IOException)
            {
               // Only IOException is retried; other exceptions leave the method.
               Thread.Sleep(100);
            }
         }
         return false;
      }
      /// <summary>
      /// ロックを解く
      /// </summary>
      public bool UnLock()
      {
         if (m_csLockFile == null)
         {
            // Unlocking when nothing is held reports false.
            return false;
         }
         m_csLockFile.Close();
         m_csLockFile = null;
         return true;
      }
   }
}
