/*
 * Holds the identifiers shared by the factory and the model: the library ID, the model kind used
 * when creating objects and in error reports, and the pattern IDs. The connection checks require
 * these pattern IDs, and the factory registers them as port patterns.
 */
using PridaVia.Properties;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Tool;
using CommonMP.HYSSOP.Interface.HSData;

namespace PridaVia
{
    public class SimpleDamModelDefine
    {
        /// <summary>
        /// The factory returns this value from CreateFactoryID.
        /// </summary>
        public static readonly HySID HYDROLOGY_MODEL_LIB = new HySID("PridaVia.SimpleDamModel.Factory");


        /// <summary>
        /// 貯留池プロパティスクリーン指定用のモデルライブラリID
        /// </summary>
        public static HySID PROPERTY_SCREEN_FACTORY_LIB_ID = new HySID("PridaVia.SimpleDamModel.PropertyScreenFactory");


        /// <summary>
        /// The factory compares the requested kind against this value before creating a model,
        /// info, property or initial data.
        /// </summary>
        public static readonly HySObjectKind HYDROLOGY_SIMPLE_DAM_KIND = new HySObjectKind("PridaVia.SimpleDamModel");
        public static readonly HySString HYDROLOGY_SIMPLE_DAM_NAME = new HySString("PridaVia.SimpleDamModel");

        public static readonly HySID IN_RAINDATA_2D = new HySID("RainData2D");
        public static readonly HySID IN_EVPDATA_2D = new HySID("EvpData2D");
        public static readonly HySID IN_RAINDATA_POINT = new HySID("RainDataPoint");
        public static readonly HySID IN_EVPDATA_POINT = new HySID("EvpDataPoint");
        public static readonly HySID OUT_PATTERN_COND = new HySID("DamCondition");

        /// <summary>
        /// The model accepts only TopIn on the receive side and only BottomOut on the send side.
        /// </summary>
        public static readonly HySID IN_PATTERN_TOP = new HySID("TopIn");
        public static readonly HySID IN_PATTERN_LATERAL = new HySID("Lateral");
        public static readonly HySID OUT_PATTERN_BOTTOM = new HySID("BottomOut");
    }
}
