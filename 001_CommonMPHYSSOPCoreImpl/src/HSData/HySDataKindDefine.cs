/*
 * Holds the named HySObjectKind constants that label data: five for the shape of a time series
 * (1D, 2D and 3D cell arrays, 2D and 3D meshes) and the rest for the physical quantity a value
 * holds. Each constant is a static readonly instance built once from its own name string, so
 * callers compare against these shared objects. GetGISDataKind maps a cell data kind to the kind
 * used for mesh data. That mapping is the identity, so mesh and cell values share one set of
 * quantity kinds. The class has no instance state.
 */
namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// データの種別
   /// </summary>
   public class HySDataKindDefine
   {
      /// <summary>１次元セル配列の時系列</summary>
      public static readonly HySObjectKind D1_CELL_SERIAL = new HySObjectKind("D1_CELL_SERIAL");
      /// <summary>２次元セル配列の時系列</summary>
      public static readonly HySObjectKind D2_CELL_SERIAL = new HySObjectKind("D2_CELL_SERIAL");
      /// <summary>３次元セル配列の時系列</summary>
      public static readonly HySObjectKind D3_CELL_SERIAL = new HySObjectKind("D3_CELL_SERIAL");
      /// <summary>２次元メッシュの時系列</summary>
      public static readonly HySObjectKind D2_GIS_MESH_SERIAL = new HySObjectKind("D2_GIS_MESH_SERIAL");
      /// <summary>３次元メッシュの時系列</summary>
      public static readonly HySObjectKind D3_GIS_MESH_SERIAL = new HySObjectKind("D3_GIS_MESH_SERIAL");

      /// <summary>
      /// メッシュのデータの種別（セルのデータと同じ種別）
      /// </summary>
      public static HySObjectKind GetGISDataKind(HySObjectKind csDataKind)
      {
         // The argument is returned unchanged, so mesh data carries the same kind object as cell
         // data, for example WATER_LEVEL stays WATER_LEVEL.
         return csDataKind;
      }

      /// <summary>任意の値</summary>
      public static readonly HySObjectKind ANY_VALUE = new HySObjectKind("ANY_VALUE");
      /// <summary>流量</summary>
      public static readonly HySObjectKind QUANTITY_OF_WATER_FLOW = new HySObjectKind("QUANTITY_OF_WATER_FLOW");
      /// <summary>水位</summary>
      public static readonly HySObjectKind WATER_LEVEL = new HySObjectKind("WATER_LEVEL");
      /// <summary>流速</summary>
      public static readonly HySObjectKind SCALOR_VELOCITY = new HySObjectKind("SCALOR_VELOCITY");
      /// <summary>流速（経度方向）</summary>
      public static readonly HySObjectKind VECTOR_L_VELOCITY = new HySObjectKind("VECTOR_L_VELOCITY");
      /// <summary>流速（緯度方向）</summary>
      public static readonly HySObjectKind VECTOR_W_VELOCITY = new HySObjectKind("VECTOR_W_VELOCITY");
      /// <summary>流速（高さ方向）</summary>
      public static readonly HySObjectKind VECTOR_D_VELOCITY = new HySObjectKind("VECTOR_D_VELOCITY");
      /// <summary>圧力</summary>
      public static readonly HySObjectKind SCALOR_PRESSURE = new HySObjectKind("SCALOR_PRESSURE");
      /// <summary>圧力（経度方向）</summary>
      public static readonly HySObjectKind VECTOR_L_PRESSURE = new HySObjectKind("VECTOR_L_PRESSURE");
      /// <summary>圧力（緯度方向）</summary>
      public static readonly HySObjectKind VECTOR_W_PRESSURE = new HySObjectKind("VECTOR_W_PRESSURE");
      /// <summary>圧力（高さ方向）</summary>
      public static readonly HySObjectKind VECTOR_D_PRESSURE = new HySObjectKind("VECTOR_D_PRESSURE");
      /// <summary>降雨量</summary>
      public static readonly HySObjectKind SCALOR_RAIN_FALL = new HySObjectKind("SCALOR_RAIN_FALL");
      /// <summary>貯留量</summary>
      public static readonly HySObjectKind WATER_VOLUME = new HySObjectKind("WATER_VOLUME");
   }
}
