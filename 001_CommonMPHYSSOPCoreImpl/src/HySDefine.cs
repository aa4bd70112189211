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
      /// <summary>表示形式：折れ線グラフ</summary>
      public static readonly HySObjectKind DISP_FORM_LINE_GRAPH = new HySObjectKind("DISP_FORM_LINE_GRAPH");
      /// <summary>表示形式：ハイドロ・ハイエトグラフ</summary>
      public static readonly HySObjectKind DISP_FORM_HYDRO_HYETO_GRAPH = new HySObjectKind("DISP_FORM_HYDRO_HYETO_GRAPH");
      /// <summary>表示形式：河床縦断形状</summary>
      public static readonly HySObjectKind DISP_FORM_RIVERBED_SHAPE = new HySObjectKind("DISP_FORM_RIVERBED_SHAPE");
      /// <summary>表示形式：HQグラフ</summary>
      public static readonly HySObjectKind DISP_FORM_HQ_GRAPH = new HySObjectKind("DISP_FORM_HQ_GRAPH");
      /// <summary>表示形式：Excel</summary>
      public static readonly HySObjectKind DISP_FORM_EXCEL = new HySObjectKind("DISP_FORM_EXCEL");
      /// <summary>表示形式：グラフ帳票</summary>
      public static readonly HySObjectKind DISP_FORM_GRAPH_CUSTOMIZ = new HySObjectKind("DISP_FORM_GRAPH_CUSTOMIZ");
      /// <summary>表示形式：GIS図</summary>
      public static readonly HySObjectKind DISP_FORM_GIS_FIGURE = new HySObjectKind("DISP_FORM_GIS_FIGURE");
      /// <summary>表示形式：検索条件</summary>
      public static readonly HySObjectKind DISP_FORM_SEARCH_CONDITION = new HySObjectKind("DISP_FORM_SEARCH_CONDITION");
      /// <summary>表示業務ファクトリのID</summary>
      public static readonly HySID FACTORY_ID_DISP_BUSIPROCEDURE = new HySID("FACTORY_ID_DISP_BUSIPROCEDURE");
   }
}
