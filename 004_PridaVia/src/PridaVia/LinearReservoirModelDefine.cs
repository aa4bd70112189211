using CommonMP.HYSSOP.CoreImpl.HSData;

namespace PridaVia{
    /// <summary>
    /// 線形貯留型モデルの各種定義
    /// </summary>
    public class LinearReservoirModelDefine{

        //****************************
        //   Factory
        //****************************
        /// <summary>線形貯留型モデルライブラリのモデルファクトリID</summary>
        public readonly static HySID MODEL_LIB = new HySID("PridaVia.LinearReservoirModel.Factory");
        /// <summary>プロパティスクリーンの生成を請け負うモデルファクトリ</summary>
        public static HySID PROPERTY_SCREEN_FACTORY_LIB_ID = new HySID("PridaVia.LinearReservoirModel.PropertyScreenFactory");

        /// <summary>線形貯留型モデルの種別ID</summary>
        public readonly static HySObjectKind MODEL_KIND = new HySObjectKind("PridaVia.LinearReservoirModel");

        //****************************
        //   モデル名
        //****************************
        /// <summary>モデル名</summary>
        public readonly static HySString MODEL_NAME =
            new HySString("PridaVia.LinearReservoirModel");

        //****************************
        //   パターン識別名
        //****************************
        /// <summary>受信データ</summary>
        public readonly static HySID IN_PATTERN_TOP = new HySID("TopIn");

        /// <summary>送信データ</summary>
        public readonly static HySID OUT_PATTERN_BOTTOM = new HySID("BottomOut");
    }
}
