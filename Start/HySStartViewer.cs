using CommonMP.HYSSOP.CoreImpl.HSViewer;

namespace CommonMP.Start
{
   /// <summary>
   /// 起動プログラムのビューア（Run がメインループ）
   /// </summary>
   public class HySStartViewer : HySViewerBase
   {
   }
}
