using System.Threading;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
   /// <summary>
   /// 排他制御（獲得したスレッド以外からも解放できる）
   /// </summary>
   public class HySMutex
   {
      /// <summary>セマフォ</summary>
      protected SemaphoreSlim m_csSemaphore = new SemaphoreSlim(1, 1);

      /// <summary>
      /// 獲得する（解放されるまで待つ）
      /// </summary>
      public void Wait()
      {
         m_csSemaphore.Wait();
      }
      /// <summary>
      /// 解放する
      /// </summary>
      public void Release()
      {
         m_csSemaphore.Release();
      }
   }
}
