/*
 * Builds everything the framework needs for the simple dam model: the model object, its state
 * holder, the default property set with its port patterns, the default initial outflow and the
 * catalogue entry. Each creation method checks the requested kind, and the two property methods
 * also check the library ID. A mismatch returns null. The property keys and pattern slots set here
 * must match what SimpleDamModel reads and writes.
 */
using PridaVia.Properties;
using CommonMP.BELVOLOR.Interface;
using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Tool;
using CommonMP.HYSSOP.CoreImpl.HSController;
using CommonMP.HYSSOP.Interface.HSData;

namespace PridaVia
{
    //モデルライブレーリーのクラス   モデルライブラリーID(HySID)「PridaVia.SimpleDamModel.Factory」
    public class SimpleDamModelFactory : McBasicModelFactoryBase
    {
        public SimpleDamModelFactory()
        {
        }


        public override HySID CreateFactoryID()
        {
            // EqualFactory below compares library IDs against this value.
            return SimpleDamModelDefine.HYDROLOGY_MODEL_LIB;
        }


        /// <summary>
        /// 貯留池計算モデル生成
        /// </summary>
        /// <param name="csModelKind">計算モデル識別子</param>
        /// <returns></returns>
        public override McCalModel CreateCalModel(HySObjectKind csModelKind)
        {
            McCalModel csRetObj = null;

            // Any other kind returns null.
            if (csModelKind == SimpleDamModelDefine.HYDROLOGY_SIMPLE_DAM_KIND)
            {
                csRetObj = new SimpleDamModel();
            }
            else 
            {
            }
            return csRetObj;
        }


        public override McCalInfo CreateCalInfo(HySObjectKind csModelKind)
        {
            McCalInfo csRetObj = null;

            if (csModelKind == SimpleDamModelDefine.HYDROLOGY_SIMPLE_DAM_KIND)
            {
                // SimpleDamModel.SetProperty casts m_csCalInfo to this type.
                csRetObj = new SimpleDamModelInfo();
            }
            else 
            {
            }
            return csRetObj;
        }

        /// <summary>
        ///モデルのプロパティ情報のレイヤー構造を作成
        /// </summary>
        /// <param name="csLibraryID">モデルライブラリーID</param>
        /// <param name="csModelKind">計算モデル識別子</param>
        /// <returns></returns>
        public override McCellModelPropertyIF CreateModelProperty(HySID csLibraryID, HySObjectKind csModelKind)
        {
            McCellModelPropertyInfo csProperty;
            McTranInfoPattern csTranInfPtn;
            HySDataCharacteristicInCell csPatternInfo;


            // A request for another library gets null, so unrelated libraries produce no property
            // set.
            if (!EqualFactory(csLibraryID))
            {
                return null;
            }

            csProperty = null;

            if (csModelKind == SimpleDamModelDefine.HYDROLOGY_SIMPLE_DAM_KIND)
            {
                csProperty = new McCellModelPropertyInfo(csLibraryID, csModelKind);
                // The default step of 600 s is the dDeltaT that Calculate uses for the volume
                // balance.
                csProperty.SetStepTime(600.0);

                //操作変数   変数名 流下モデルを識別するユニークな文字列 データ構造 プロパティ表示の中をクリック情報を変更できる
                csProperty.AddInfoType("mQflood", "貯留を行う洪水流量[m3/sec]", McDefine.ValKind.QuantityW);
                // The defaults are a 150 flood cap and a rise limit of 60. Calculate adds the rise
                // limit once per step.
                csProperty.SetInfo("mQflood", 150.0);
                csProperty.AddInfoType("mQmaxChangeRate", "一時間あたりの最大増加流量[(m3/sec)/hour]", McDefine.ValKind.QuantityW);
                csProperty.SetInfo("mQmaxChangeRate", 60.0);


                ///////// Pattern情報 /////////
                //ユニークIDをここによくないと次のelementのpropertyとして登録できない
                //TranInfoDefine.SINGLE_CELL_SERIALが入出力時間間隔を１にするかしないかを入力
                //qin
                csTranInfPtn = csProperty.CreateTranInforPattern(SimpleDamModelDefine.IN_PATTERN_TOP, McTranInfoDefine.SINGLE_CELL_SERIAL, "上流端流入") as McTranInfoPattern;                
                // One slot per cell. Calculate reads slot 0 as the inflow.
                csPatternInfo = csTranInfPtn.CreateCellDataCharacteristic(1);
                csPatternInfo.SetDataKind(0, "流量", HySDataKindDefine.QUANTITY_OF_WATER_FLOW, "m3/sec");
                csTranInfPtn.SetCellDataCharacteristic(csPatternInfo);
                // LAST interpolation decides which value GetInterpolatedCell returns when upstream
                // times differ from this model's steps.
                csTranInfPtn.SetInterpolateType(HySDefine.InterpolateType.LAST);
                csProperty.AddReceivePattern(csTranInfPtn);

                //quot
                csTranInfPtn = csProperty.CreateTranInforPattern(SimpleDamModelDefine.OUT_PATTERN_BOTTOM, McTranInfoDefine.SINGLE_CELL_SERIAL, "下流端出力") as McTranInfoPattern;
                // Two slots, which DataFusion fills with outflow at index 0 and volume at index 1.
                // Changing the order or count here requires the same change there.
                csPatternInfo = csTranInfPtn.CreateCellDataCharacteristic(2);
                csPatternInfo.SetDataKind(0, "流量", HySDataKindDefine.QUANTITY_OF_WATER_FLOW, "m3/sec");
                csPatternInfo.SetDataKind(1, "貯水量", HySDataKindDefine.WATER_VOLUME, "m3");
                csTranInfPtn.SetCellDataCharacteristic(csPatternInfo);
                csProperty.AddSendPattern(csTranInfPtn);
                
                ///////// Pattern情報 /////////
            }
            else
            {
            }
            return csProperty;
        }


        /// <summary>
        /// モデルイニシャル情報生成
        /// </summary>
        /// <param name="csLibraryID">モデルライブラリーID</param>
        /// <param name="csModelKind">計算モデル識別子</param>
        /// <returns></returns>
        public override McPropertyInfoRoot CreateModelInitialInfo(HySID csLibraryID, HySObjectKind csModelKind)
        {
            McInitialInfo csInitialInfo;
            if (!EqualFactory(csLibraryID))
            {
                return null;
            }

            csInitialInfo = null;

            if (csModelKind == SimpleDamModelDefine.HYDROLOGY_SIMPLE_DAM_KIND)
            {
                csInitialInfo = new McInitialInfo(csLibraryID, csModelKind);
                csInitialInfo.AddInfoType("m_outflow", "初期流量(m3/sec)", McDefine.ValKind.QuantityW);
                // Initialize reads this value into the previous outflow and starts the volume at
                // 0.
                csInitialInfo.SetInfo("m_outflow", 10.0);
            }
            else
            {
            }
            return csInitialInfo;
        }


        /// <summary>
        /// 本ライブラリに登録されているすべての計算モデルのモデル情報リストを取得する
        /// </summary>
        /// <returns></returns>
        public override HySDataLinkedList GetCalModelInfoList()
        {
            McModelInfo csModelInfo = null;

            csModelInfo =
                new McModelInfo(
                    GetFactoryID(),                                     // モデルライブラリのID
                    McModelLibraryDefine.DIVISION_CALCULATION_MODEL,    // 計算モデル識別名                       
                    McModelLibraryDefine.MODEL_CLASSIFICATION_CAL_DAM,  // モデル分類１
                    SimpleDamModelDefine.HYDROLOGY_SIMPLE_DAM_KIND,     // モデルの種類名
                    SimpleDamModelDefine.HYDROLOGY_SIMPLE_DAM_NAME);    // モデル名

            csModelInfo.SetVersionInf("Ver1.0 ");                                  // バージョン情報
            csModelInfo.SetSummaryInf("簡易ダムモデル");             // Summary情報
            csModelInfo.SetCreatorInf("Example Lab"); // Creater情報
            csModelInfo.SetIconName("Lane");                                   // 河道用のアイコンにしよう

            // Each call appends another entry to the inherited list and returns the whole list.
            m_csCalModelInforList.AddLast(csModelInfo);
            
            return m_csCalModelInforList;
        }
    }
}
