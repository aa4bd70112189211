using CommonMP.HYSSOP.CoreImpl.HSViewer;

namespace CommonMP.Start
{
   /// <summary>
   /// 起動プログラムのビューアジョブ（システム業務の種別で登録される）
   /// </summary>
   public class HySStartViewerJob : HySSystemViewerJobBase
   {
   }
}
