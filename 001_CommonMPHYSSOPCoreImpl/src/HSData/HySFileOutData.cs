/*
 * Carries what a file output step works on: a simulation container holding the data to write and a
 * simulator-specific data object, both stored by reference through plain setters and getters. The
 * version string is stamped at construction and checked again after deserialization by
 * PostDeserialize.
 */
using System;
using System.Runtime.Serialization;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
    /// <summary>
    ///		実装：ファイル出力のデータフォーマットの実装クラス。
    /// </summary>
    [Serializable]
    public class HySFileOutData : HySDataRoot,
                                  HySVersionManagement,
                                  IDeserializationCallback
    {
        /// <summary>
        ///		ファイル出力するデータが入ったコンテナ
        /// </summary>
        protected HySSimulationContainer m_csDataContainer;

        /// <summary>
        ///		シミュレータ固有のデータ
        /// </summary>
        protected HySDataRoot m_csSimulatorData;

        /// <summary>
        ///		逆シリアル化したバージョン
        /// </summary>
        private string m_sDecodedVersion;

        /// <summary>
        ///		コンストラクタ
        /// </summary>
        public HySFileOutData()
        {
			// New objects start at the current version, so PostDeserialize finds nothing to
			// upgrade.
			SetNowVersion();
		}

        /// <summary>
        ///		コンテナを設定する
        /// </summary>
        /// <param name="csContainer"></param>
        public void SetContainer(HySSimulationContainer csContainer)
        {
            // Stores the reference as given, so later changes to the container show through
            // GetContainer.
            m_csDataContainer = csContainer;
        }

        /// <summary>
        ///     コンテナを取得する
        /// </summary>
        /// <returns>コンテナ</returns>
        public HySSimulationContainer GetContainer()
        {
            return m_csDataContainer;
        }

        /// <summary>
        ///     シミュレータ固有のデータを設定する
        /// </summary>
        /// <param name="csData">シミュレータ固有のデータ</param>
        public void SetSimulatorData(HySDataRoot csData)
        {
            // Stored by reference; its concrete type is whatever HySDataRoot subclass the caller
            // passes.
            m_csSimulatorData = csData;
        }

        /// <summary>
        ///     シミュレータ固有のデータを取得する
        /// </summary>
        /// <returns>シミュレータ固有のデータ</returns>
        public HySDataRoot GetSimulatorData()
        {
            return m_csSimulatorData;
        }

        /// <summary>
        ///     逆シリアル化したバージョンを取得する
        /// </summary>
        /// <returns>逆シリアル化したバージョン</returns>
		public string GetDecodedVersion()
		{
			return m_sDecodedVersion;
		}

        /// <summary>
        ///		現バージョンを取得する
        /// </summary>
        /// <returns>現バージョン</returns>
		public string GetNowVersion()
		{
			return "1.00";
		}

        /// <summary>
        ///		逆シリアル化したバージョンに現バージョンをセットする
        /// </summary>
		public void SetNowVersion()
		{
			m_sDecodedVersion = GetNowVersion();
		}

        /// <summary>
        ///		バージョンアップを行う
        /// </summary>
		public virtual void PostDeserialize()
		{
			// Only 1.00 exists and needs no conversion; any differing stored version is restamped
			// as current.
			if (GetDecodedVersion() != GetNowVersion())
			{
				switch(GetDecodedVersion())
				{
					case "1.00":
						break;
				}

				SetNowVersion();
			}
		}

        /// <summary>
        ///		OnDeserialization オーバーライド（逆シリアル化直後にコール）
        /// </summary>
        /// <param name="csObj">オブジェクト</param>
        void IDeserializationCallback.OnDeserialization(System.Object csObj)
	    {
	        // The formatter calls this once the object graph is complete, so the restored version
	        // is available here.
	        PostDeserialize();
	    }
    }
}
