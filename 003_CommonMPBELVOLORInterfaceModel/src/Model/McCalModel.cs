using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.Interface.Model
{
    /// <summary>
    /// 計算モデルインターフェース（要素から操作される）
    /// </summary>
    public interface McCalModel
    {
        /// <summary>要素を設定する</summary>
        void SetElement(McElement csElement);
        /// <summary>計算用データを設定する</summary>
        void SetCalInfo(McCalInfo csCalInfo);
        /// <summary>計算用データを取得する</summary>
        McCalInfo GetCalInfo();
        /// <summary>プロパティを設定する</summary>
        bool SetProperty(McPropertyInfoRoot csPropertyInfo);
        /// <summary>解法を設定する</summary>
        void SetSolutionType(McDefine.SolutionType eType);
        /// <summary>解法を取得する</summary>
        McDefine.SolutionType GetSolutionType();
        /// <summary>データ統合の時期を設定する</summary>
        void SetDataFusionTiming(McDefine.DataFusionTiming eTiming);
        /// <summary>データ統合の時期を取得する</summary>
        McDefine.DataFusionTiming GetDataFusionTiming();
        /// <summary>現在の計算時刻を設定する</summary>
        void SetSimulationTime(HySTime csTime);
        /// <summary>現在の計算時刻を取得する</summary>
        HySTime GetSimulationTime();
        /// <summary>計算開始時刻を設定する</summary>
        void SetStartTime(HySTime csTime);
        /// <summary>計算の到達目標時刻を設定する</summary>
        void SetTargetTime(HySTime csTime);
        /// <summary>次の目標時刻と刻み時間を設定する</summary>
        void SetNextTargetTime(ref HySTime csCalTime, ref HySTime csDltTime);
        /// <summary>計算刻み時間を設定する</summary>
        void SetDeltaTime(HySTime csTime);
        /// <summary>シミュレーション終了時刻を設定する</summary>
        void SetSimuGoalTime(HySTime csTime);
        /// <summary>初期化</summary>
        bool Initialize(ref McPropertyInfoRoot csInitialData, ref HySDataLinkedList csInputDataList, ref HySDataLinkedList csOutputDataList);
        /// <summary>接続の妥当性を調べる</summary>
        bool IsAbleToCalculate(ref HySDataLinkedList csInputDataList, ref HySDataLinkedList csOutputDataList, ref McStructErrorInfo csErrorInf);
        /// <summary>１ステップの計算</summary>
        long Calculate(ref HySDataLinkedList csInputDataList);
        /// <summary>収束したか</summary>
        bool IsConverged();
        /// <summary>計算結果を送信する</summary>
        long DataFusion(ref HySDataLinkedList csOutputDataList);
        /// <summary>計算開始前の準備</summary>
        bool ReadyCalculation();
        /// <summary>計算終了後の処理</summary>
        bool CompleteCalculation();
        /// <summary>計算中断時の処理</summary>
        bool SuspendCalculation();
        /// <summary>計算時刻を１ステップ進める</summary>
        void GainSimulationTime();
        /// <summary>刻み時間を自動で変える</summary>
        void ChangeDeltaTimeAutomatically();
        /// <summary>シミュレーションデータコンテナを設定する</summary>
        void SetSimDataContainer(HySSimulationDataContainer csDataContainer);
        /// <summary>シミュレーションIDを設定する</summary>
        void SetSimulationID(HySIdentifier csSimulationID);
        /// <summary>状態を書き出す</summary>
        bool FileOUT(HySDataRoot csData);
        /// <summary>状態を読み込む</summary>
        bool FileIN(HySDataRoot csData);
        /// <summary>状態を記憶する</summary>
        void Memorize();
        /// <summary>記憶した状態に戻す</summary>
        void Remember();
    }
}
