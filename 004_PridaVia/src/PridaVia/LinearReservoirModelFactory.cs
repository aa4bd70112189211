/*
 * Builds everything the framework needs for the linear reservoir model kind. CreateCalModel and
 * CreateCalInfo return a new LinearReservoirModel and a new LinearReservoirModelCalInfo when the
 * kind matches MODEL_KIND, and null otherwise. CreateModelProperty and CreateModelInitialInfo
 * first reject foreign library IDs through EqualFactory. They then describe the editable values
 * with defaults (k = 3600 s, step 10 and initial storage 10 m3), plus the TopIn receive and
 * BottomOut send patterns that the model's connection checks demand. GetCalModelInfoList publishes
 * the catalog entry for this kind.
 */
using System;

using CommonMP.HYSSOP.Interface.HSData;

using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;

using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.CoreImpl.HSData;

using CommonMP.BELVOLOR.CoreImpl.Data;

namespace PridaVia{
    /// <summary>
    /// 線形貯留型モデルライブラリのモデルファクトリクラス．
    /// </summary>
    public class LinearReservoirModelFactory : McBasicModelFactoryBase{

        /// <summary>
        /// クラスのインスタンスを初期化する 
        /// </summary>
        public LinearReservoirModelFactory(){
        }

        /// <summary>
        /// ファクトリIDの生成
        /// </summary>
        /// <returns>ファクトリのID</returns>
        public override HySID CreateFactoryID(){
            // Returns the shared static MODEL_LIB instance rather than a new ID on each call.
            return LinearReservoirModelDefine.MODEL_LIB;
        }
        
        /// <summary>
        /// モデル計算実行オブジェクトを生成する。
        /// </summary>
        /// <param name="csModelKind">生成するモデルの種別ID</param>
        /// <returns>生成した計算モデル(見つからない場合はNULL)</returns>
        public override McCalModel CreateCalModel(HySObjectKind csModelKind){
            McCalModel Ret = null;

            // linear reservoir model creation
            if (csModelKind == LinearReservoirModelDefine.MODEL_KIND){
                // The new model gets its k, step and state only later, through SetProperty and
                // Initialize.
                Ret = new LinearReservoirModel();
            } else{
            }
            return Ret;
        }
        /// <summary>
        /// 指定種別のモデル計算用データクラスのインスタンスを生成する 
        /// </summary>
        /// <param name="csModelKind">計算モデルの種別</param>
        /// <returns>モデル計算用データクラス．計算モデルの種別が異なる場合はNull．</returns>
        public override McCalInfo CreateCalInfo(HySObjectKind csModelKind){
            McCalInfo Ret = null;

            // linear reservoir model creation
            if (csModelKind == LinearReservoirModelDefine.MODEL_KIND){
                // Fields start at 0; SetProperty fills k and dt, and Initialize fills storage and
                // outflow.
                Ret = new LinearReservoirModelCalInfo();
            }else{
            }
            return Ret;
        }

        /// <summary>
        /// モデル計算に使用するInformationクラス(計算モデル入力情報)のインスタンスを生成する
        /// </summary>
        /// <param name="csLibraryID">ライブラリ識別ID</param>
        /// <param name="csModelKind">モデルの種別ID</param>
        /// <returns>McCellModelPropertyIFのインスタンス</returns>
        public override McCellModelPropertyIF CreateModelProperty(HySID csLibraryID, HySObjectKind csModelKind){
            McCellModelPropertyInfo Ret;
            McTranInfoPattern csPatternInfo;
            HySDataCharacteristicInCell csChar;

            // ライブラリID，モデルの種別ID のチェック
            if (EqualFactory(csLibraryID) == false){
                // 自分が作ったものではない
                return null;
            }
            // Stays null for any kind other than MODEL_KIND, even when the library ID matched.
            Ret = null;

            // linear reservoir model creation
            if (csModelKind == LinearReservoirModelDefine.MODEL_KIND){
                Ret = new McCellModelPropertyInfo(csLibraryID, csModelKind);
                // SetProperty turns this value into both m_dt and the step width; the model treats
                // it as seconds.
                Ret.SetStepTime(10);
                // The key "m_k" must match the one SetProperty reads. The default of 3600 s gives
                // a one-hour time constant.
                Ret.AddInfoType("m_k", "S = kQ の係数 k [sec], ", McDefine.ValKind.Double);
                Ret.SetInfo("m_k", 3600.0); // default は 1 時間に設定

                // 受信用パターン
                csPatternInfo = Ret.CreateTranInforPattern(LinearReservoirModelDefine.IN_PATTERN_TOP, McTranInfoDefine.SINGLE_CELL_SERIAL, "上流端流入") as McTranInfoPattern;
                // データ特性(流量)
                csChar = csPatternInfo.CreateCellDataCharacteristic(1);
                // One flow value at index 0, which Calculate reads from each received cell.
                csChar.SetDataKind(0, "流量", HySDataKindDefine.QUANTITY_OF_WATER_FLOW, "m3/sec"); // 河川流入量
                csPatternInfo.SetCellDataCharacteristic(csChar);
                // セルのデータ補完方法の設定
                csPatternInfo.SetInterpolateType(HySDefine.InterpolateType.EXTENSION);
                // 受信パターンを追加
                Ret.AddReceivePattern(csPatternInfo);

                // 送信用パターン
                csPatternInfo = Ret.CreateTranInforPattern(LinearReservoirModelDefine.OUT_PATTERN_BOTTOM, McTranInfoDefine.SINGLE_CELL_SERIAL, "下流端出力") as McTranInfoPattern;
                // データ特性(流量 m3/sec, 貯留量 m3)
                csChar = csPatternInfo.CreateCellDataCharacteristic(2);
                // Two values per sent cell, flow at 0 and storage at 1, in the order DataFusion
                // writes them.
                csChar.SetDataKind(0, "流量", HySDataKindDefine.QUANTITY_OF_WATER_FLOW, "m3/sec");
                csChar.SetDataKind(1, "貯留量", HySDataKindDefine.WATER_VOLUME, "m3");
                csPatternInfo.SetCellDataCharacteristic(csChar);
                // 送信パターンを追加
                Ret.AddSendPattern(csPatternInfo);

            }else{
            }
            return Ret;
        }
        /// <summary>
        /// 全属性に対し，初期値を代入した，モデル計算に使用するInformationクラスのインスタンスを生成する
        /// </summary>
        /// <param name="csLibraryID">ライブラリ識別ID</param>
        /// <param name="csModelKind">モデルの種別ID</param>
        /// <returns>McInitialInfoのインスタンスまたはNull</returns>
        public override McPropertyInfoRoot CreateModelInitialInfo(HySID csLibraryID, HySObjectKind csModelKind){
            McInitialInfo initInfo;

            // ライブラリID，モデルの種別ID のチェック
            if (EqualFactory(csLibraryID) == false){
                // 自分が作ったものではない
                return null;
            }

            initInfo = null;
            // linear reservoir model creation
            if (csModelKind == LinearReservoirModelDefine.MODEL_KIND){
                initInfo = new McInitialInfo(csLibraryID, csModelKind);
                // The key "m_storage" must match the one Initialize reads. With the default k, the
                // default of 10 m3 gives an initial outflow of 10/3600 m3/s.
                initInfo.AddInfoType("m_storage", "初期貯留量(m3)", McDefine.ValKind.Double);
                initInfo.SetInfo("m_storage", 10.0); // default は 10.0 m3 に設定

            }else{
            }
            // Null for a foreign library or any other kind.
            return initInfo;
        }

        /// <summary>
        /// モデルライブラリが持つ、モデルのリストを取得する(計算モデル情報一覧)
        /// </summary>
        /// <returns>モデルのリスト</returns>
        public override HySDataLinkedList GetCalModelInfoList(){

            // linear reservoir model creation
            McModelInfo csInfo=null;
            // The entry ties this factory's ID to MODEL_KIND and MODEL_NAME under the river
            // calculation classification.
            csInfo = new McModelInfo(GetFactoryID(), McModelLibraryDefine.DIVISION_CALCULATION_MODEL,
                                     McModelLibraryDefine.MODEL_CLASSIFICATION_CAL_RIVER,
                                     LinearReservoirModelDefine.MODEL_KIND,
                                     LinearReservoirModelDefine.MODEL_NAME);
            csInfo.SetVersionInf("Ver1.3 Nov. 20, 2010");
            csInfo.SetSummaryInf("線形貯水池モデル");
            csInfo.SetCreatorInf("サンプル研究グループ");
            csInfo.SetIconName("Lane"); // 使用するアイコンの指定
            csInfo.SetManualFileName(".\\LinearReservoirModel.pdf");
            // Appends to the inherited list and returns that same list instance.
            m_csCalModelInforList.AddLast(csInfo);
            return m_csCalModelInforList;
        }

    }
}
