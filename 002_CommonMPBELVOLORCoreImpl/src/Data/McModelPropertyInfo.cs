/*
 * Base property set for models, built on the keyed entries of McPropertyInfo. Construction
 * registers a double-valued TIME_STEP entry with a default of 60.0, and the step-time methods
 * read, write and remove that entry through the base SetInfo, GetInfo and RemoveInfoType calls.
 * Cloning and XML input and output delegate to the base class, and a version stamp is kept and
 * reset to "1.00" after deserialization.
 */
using System;
using System.Runtime.Serialization;
using System.Resources;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.BELVOLOR.CoreImpl.Properties;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
	/// <summary>
	/// モデルのプロパティ情報
	/// </summary>
	[Serializable()]
	public class McModelPropertyInfo
		: McPropertyInfo, Interface.Data.McModelPropertyIF, IDeserializationCallback
	{
		/// <summary>
		/// 計算タイムステップ
		/// </summary>
		public static String TIME_STEP = "TIME_STEP";

		public McModelPropertyInfo(CommonMP.HYSSOP.CoreImpl.HSData.HySID csLibraryID, CommonMP.HYSSOP.CoreImpl.HSData.HySObjectKind csModelKind)
			: base(csLibraryID, csModelKind)
		{
			//Propertyの初期化
			this.Init();
            SetNowVersion();
		}

		/// <summary>
		/// プロパティの初期化
		/// </summary>
		protected void Init()
		{
            // Registers the key with its resource label and type DBL before any value is set, then
            // stores the default step of 60.0.
            AddInfoType(TIME_STEP, BelvolorImplResources.MODELCTL_PROPERTY_INFO_TIME_STEP, Interface.McDefine.ValKind.DBL);
            SetInfo(TIME_STEP, 60.0);
		}

        /// <summary>
        /// プロパティのクローン
        /// </summary>
        public override Interface.Data.McPropertyInfoRoot Clone()
        {
            // The public constructor runs Init, so the copy has the TIME_STEP entry before CopyInf
            // copies state from the source.
            McModelPropertyInfo csNewPropertyInfo = new McModelPropertyInfo(this.m_csLibraryID, this.m_csModelKind);
            csNewPropertyInfo.CopyInf(this);
            return csNewPropertyInfo;
        }

        protected override void CopyInf(Interface.Data.McPropertyInfoRoot csOrgObj)
        {
 	        base.CopyInf(csOrgObj);
        }

        /// <summary>
        /// 時間刻み幅設定
        /// </summary>
        /// <param name="dDltT">時間刻み幅</param>
        public virtual void SetStepTime(double dDltT)
        {
            SetInfo(TIME_STEP, dDltT);
        }

        /// <summary>
        /// 時間刻み幅取得
        /// </summary>
        /// <returns>時間刻み幅</returns>
        public virtual double GetStepTime()
        {
            // Starts at 0, which is the value returned if GetInfo does not write to it.
            double dDltT = 0;
            GetInfo(TIME_STEP, ref dDltT);
            return dDltT;
        }

        /// <summary>
        /// 時間刻み幅削除
        /// </summary>
        public virtual void RemoveStepTime()
        {
            // Removes the entry that Init registered.
            RemoveInfoType(TIME_STEP);
        }

        public override HySXmlNode XmlOUT(ref HySXmlWriter csXmlWriter)
        {
            return base.XmlOUT(ref csXmlWriter);
        }

        public override bool XmlIN(HySXmlNode csPrptyXml)
        {
            return base.XmlIN(csPrptyXml);
        }

        /// <summary>
        /// デコードされたバージョンを取得する
        /// </summary>
        /// <returns>デコードされたバージョン</returns>
        public String GetDecodedVersion()
        {
            return this.m_sDecodedVersion;
        }

        public String GetNowVersion()
        {
            return "1.00";
        }

        public void SetNowVersion()
        {
            this.m_sDecodedVersion = this.GetNowVersion();
        }

        public override void PostDeserialize()
        {
            base.PostDeserialize();
            // Base post-processing runs first; then a differing saved version is replaced by
            // "1.00".
            if(this.GetDecodedVersion() != this.GetNowVersion())
            {
                this.SetNowVersion();
            }
        }

        #region IDeserializationCallback メンバ

        /// <summary>
        /// デシリアライズ後、コールバックメソッド
        /// </summary>
        /// <param name="csObj"></param>
        void IDeserializationCallback.OnDeserialization(object csObj)
        {
            //バージョン依存のデシリアライズ後処理
            this.PostDeserialize();
        }

        #endregion

        /// <summary>
        /// Serialized, so it holds the saved version until PostDeserialize.
        /// </summary>
        private String m_sDecodedVersion;
    }
}
