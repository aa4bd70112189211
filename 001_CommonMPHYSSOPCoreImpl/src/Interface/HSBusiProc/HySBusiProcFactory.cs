using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.Interface.HSBusiProc
{
   /// <summary>
   /// 業務プロシージャファクトリインターフェース
   /// </summary>
   public interface HySBusiProcFactory : HySFactory
   {
      /// <summary>
      /// 業務プロシージャを生成する
      /// </summary>
      HySBusiProcedure CreateBusiProcedure();
      /// <summary>
      /// 生成する業務プロシージャの業務種別を取得する
      /// </summary>
      HySKind GetSimKind();
   }
}
