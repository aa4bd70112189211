using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl
{
   /// <summary>
   /// HYSSOP の定義値
   /// </summary>
   public class HySDefine
   {
      /// <summary>
      /// 時系列の補間方法
      /// </summary>
      public enum InterpolateType
      {
         /// <summary>前後の値から線形に補間する</summary>
         EXTENSION,
         /// <summary>直前の値を使う</summary>
         LAST
      }

      /// <summary>ファクトリ種別：スクリーン</summary>
      public static readonly HySString COMMONMP_SCREEN = new HySString("SCREEN");
      /// <summary>ファクトリ種別：ビューフォーム</summary>
      public static readonly HySString COMMONMP_VIEWRFORM = new HySString("VIEWFORM");

      /// <summary>システム業務の種別</summary>
      public static readonly HySObjectKind COMMON_SYS_BUSIPROCEDURE = new HySObjectKind("COMMON_SYS_BUSIPROCEDURE");
      /// <summary>表示業務の種別</summary>
      public static readonly HySObjectKind COMMON_DISP_BUSIPROCEDURE = new HySObjectKind("COMMON_DISP_BUSIPROCEDURE");
      /// <summary>表示業務ファクトリのID</summary>
      public static readonly HySID FACTORY_ID_DISP_BUSIPROCEDURE = new HySID("FACTORY_ID_DISP_BUSIPROCEDURE");
   }
}
