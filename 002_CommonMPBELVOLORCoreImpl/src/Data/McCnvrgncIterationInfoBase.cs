/*
 * Holds the data of a convergence-iteration calculation: per element, a pair of calculation info
 * and initial values, plus a set of connection info and one control-law initial value and constant
 * set. SetElementNum and SetConnectionNum size the arrays and must be called before the indexed
 * setters, which ignore indices outside the current size; the getters return null in the same
 * case. Clone and CopyInfo build deep copies by calling Clone on each stored element. Version
 * stamping and PostDeserialize keep the stored format version at "1.00" after deserialization.
 */
using System;
using System.Runtime.Serialization;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// Serialized with its array fields; OnDeserialization runs PostDeserialize once the fields are
    /// loaded.
    /// </summary>
    [Serializable]
    public class McCnvrgncIterationInfoBase
        : McConvergenceInfo, HySVersionManagement, IDeserializationCallback
    {
        /// <summary>
        /// 要素数
        /// </summary>
        protected long m_lElementNum = 0;

        /// <summary>
        /// 要素計算用データリスト
        /// </summary>
        protected McCalInfo[] m_csCalInfo = null;

        /// <summary>
        /// 要素初期値情報リスト
        /// </summary>
        protected McInitialInfo[] m_csInitInfo = null;

        /// <summary>
        /// 接続数
        /// </summary>
        protected long m_lTranInfoNum = 0;

        /// <summary>
        /// 接続情報リスト
        /// </summary>
        protected McTranInfo[] m_csTranInfo = null;

        /// <summary>
        /// 制御則初期値
        /// </summary>
        protected McInitialInfo m_csCtlInitInfo = null;

        /// <summary>
        /// 制御則定数
        /// </summary>
        protected McPropertyInfo m_csCtlProptyInfo = null;

        public McCnvrgncIterationInfoBase()
            : base()
        {
            // Stamps the current version; the arrays stay null until SetElementNum and
            // SetConnectionNum are called.
            this.SetNowVersion();
        }

        /// <summary>
        /// 要素数設定
        /// </summary>
        /// <param name="lElmNum">要素数</param>
        public virtual void SetElementNum(long lElmNum)
        {
            // Reallocates both element arrays to the new size and drops any entries set before, so
            // element data has to be set after this call; a size of 0 gives empty arrays.
            this.m_lElementNum = lElmNum;
            this.m_csInitInfo = new McInitialInfo[this.m_lElementNum];
            this.m_csCalInfo = new McCalInfo[this.m_lElementNum];
        }

        /// <summary>
        /// 要素数取得
        /// </summary>
        /// <returns>要素数</returns>
        public virtual long GetElementNum()
        {
            return this.m_lElementNum;
        }

        /// <summary>
        /// 計算用情報設定
        /// </summary>
        /// <param name="lElmNum">要素番号</param>
        /// <param name="csCalInfo">計算用情報</param>
        public virtual void SetElementCalInfo(long lElmNum, McCalInfo csCalInfo)
        {
            // The valid range is 0 to m_lElementNum - 1; e.g. with 4 elements, index 4 or -1 is
            // ignored.
            if (lElmNum >= 0 && lElmNum < this.m_lElementNum)
            {
                this.m_csCalInfo[lElmNum] = csCalInfo;
            }
        }

        /// <summary>
        /// 计算用信息取得
        /// </summary>
        /// <param name="lElmNum">要素号码</param>
        /// <returns>计算用情报</returns>
        public virtual McCalInfo GetElementCalInfo(long lElmNum)
        {
            McCalInfo csCalInfo = null;
            // An out-of-range index gives null, the same result as an unset slot.
            if (lElmNum >= 0 && lElmNum < this.m_lElementNum)
            {
                csCalInfo = this.m_csCalInfo[lElmNum];
            }
            return csCalInfo;
        }

        /// <summary>
        /// 设定要素初始值信息
        /// </summary>
        /// <param name="lElmNum">要素号码</param>
        /// <param name="csInitInfo">要素初始值信息</param>
        public virtual void SetElementInitialInfo(long lElmNum, McInitialInfo csInitInfo)
        {
            if (lElmNum >= 0 && lElmNum < this.m_lElementNum)
            {
                this.m_csInitInfo[lElmNum] = csInitInfo;
            }
        }

        /// <summary>
        /// 获取要素初始值信息
        /// </summary>
        /// <param name="lElmNum">要素号</param>
        /// <returns>要素初始值信息</returns>
        public virtual McInitialInfo GetElementInitialInfo(long lElmNum)
        {
            McInitialInfo csInitInfo = null;
            if (lElmNum >= 0 && lElmNum < this.m_lElementNum)
            {
                csInitInfo = this.m_csInitInfo[lElmNum];
            }
            return csInitInfo;
        }

        /// <summary>
        /// 设定连接数
        /// </summary>
        /// <param name="lCnnctNum">连接数</param>
        public virtual void SetConnectionNum(long lCnnctNum)
        {
            // Like SetElementNum, this replaces the connection array, and earlier entries are
            // lost.
            this.m_lTranInfoNum = lCnnctNum;

            this.m_csTranInfo = new McTranInfo[this.m_lTranInfoNum];
        }

        /// <summary>
        /// 获取连接数
        /// </summary>
        /// <returns>连接数</returns>
        public virtual long GetConnectionNum()
        {
            return this.m_lTranInfoNum;
        }

        /// <summary>
        /// 设定连接信息
        /// </summary>
        /// <param name="lCnnctNum">连接号码</param>
        /// <param name="csTranInfo">连接信息</param>
        public virtual void SetConnectionTranInfo(long lCnnctNum, McTranInfo csTranInfo)
        {
            if (lCnnctNum >= 0 && lCnnctNum < this.m_lTranInfoNum)
            {
                this.m_csTranInfo[lCnnctNum] = csTranInfo;
            }
        }

        /// <summary>
        /// 获取连接信息
        /// </summary>
        /// <param name="lCnnctNum">连接号码</param>
        /// <returns>连接信息</returns>
        public virtual McTranInfo GetConnectionTranInfo(long lCnnctNum)
        {
            McTranInfo csTranInfo = null;
            if (lCnnctNum >= 0 && lCnnctNum < this.m_lTranInfoNum)
            {
                csTranInfo = this.m_csTranInfo[lCnnctNum];
            }
            return csTranInfo;
        }

        /// <summary>
        /// 设定控制法则初始值
        /// </summary>
        /// <param name="csCtlInitInfo">控制法则初始值</param>
        public virtual void SetCtlInitInfo(McInitialInfo csCtlInitInfo)
        {
            // A null argument is ignored and the previous value is kept. Otherwise a clone is
            // stored, so later changes to the caller's object do not reach this one.
            if (csCtlInitInfo != null)
            {
                this.m_csCtlInitInfo = csCtlInitInfo.Clone() as McInitialInfo;
            }
        }

        /// <summary>
        /// 获取控制法则初始值
        /// </summary>
        /// <returns>控制法则初始值</returns>
        public virtual McInitialInfo GetCtlInitInfo()
        {
            // Returns the stored clone itself, not a further copy.
            return this.m_csCtlInitInfo;
        }

        /// <summary>
        /// 设定控制法则常数
        /// </summary>
        /// <param name="csCtlProptyInfo">控制法则常数</param>
        public virtual void SetCtlPropertyInfo(McPropertyInfo csCtlProptyInfo)
        {
            // Same null handling and cloning as SetCtlInitInfo.
            if (csCtlProptyInfo != null)
            {
                this.m_csCtlProptyInfo = csCtlProptyInfo.Clone() as McPropertyInfo;
            }
        }

        /// <summary>
        /// 获取控制法则常数
        /// </summary>
        /// <returns>控制法则常数</returns>
        public virtual McPropertyInfo GetCtlPropertyInfo()
        {
            return this.m_csCtlProptyInfo;
        }

        /// <summary>
        /// 复制情报生成
        /// </summary>
        /// <returns>生成副本</returns>
        public override McCalInfo Clone()
        {
            McCnvrgncIterationInfoBase csNewInfo = new McCnvrgncIterationInfoBase();

            // SetElementNum allocates the new object's arrays. Every slot of this object must be
            // non-null, because Clone is called on each one.
            csNewInfo.SetElementNum(this.GetElementNum());
            for (long lIdx = 0; lIdx < this.m_lElementNum; lIdx++)
            {
                csNewInfo.m_csCalInfo[lIdx] = this.m_csCalInfo[lIdx].Clone();
                // The ID is set again after cloning so the copy carries the original element's ID.
                csNewInfo.m_csCalInfo[lIdx].SetID(this.m_csCalInfo[lIdx].GetID());
                csNewInfo.m_csInitInfo[lIdx] = (McInitialInfo)this.m_csInitInfo[lIdx].Clone();
            }

            csNewInfo.SetConnectionNum(this.GetConnectionNum());
            for (long lIdx = 0; lIdx < this.m_lTranInfoNum; lIdx++)
            {
                csNewInfo.m_csTranInfo[lIdx] = this.m_csTranInfo[lIdx].Clone();
            }

            // The control-law initial value and constants are copied as in CopyInfo.
            csNewInfo.SetCtlInitInfo(this.m_csCtlInitInfo);
            csNewInfo.SetCtlPropertyInfo(this.m_csCtlProptyInfo);

            return csNewInfo;
        }

        /// <summary>
        /// 元となった情報の複写
        /// </summary>
        /// <param name="csOrgInfo">元となった情報のインスタンス</param>
        /// <returns>上手くいったか</returns>
        public override bool CopyInfo(McCalInfo csOrgInfo)
        {
            // This is a hard cast, so a source of another type throws InvalidCastException rather
            // than returning false.
            McCnvrgncIterationInfoBase csOrgData = (McCnvrgncIterationInfoBase)csOrgInfo;

            // The existing arrays are replaced by ones sized from the source, so any earlier
            // contents of this object are discarded.
            this.SetElementNum(csOrgData.GetElementNum());
            for (long lIdx = 0; lIdx < this.m_lElementNum; lIdx++)
            {
                this.m_csCalInfo[lIdx] = csOrgData.m_csCalInfo[lIdx].Clone();
                this.m_csCalInfo[lIdx].SetID(csOrgData.m_csCalInfo[lIdx].GetID());
                this.m_csInitInfo[lIdx] = (McInitialInfo)csOrgData.m_csInitInfo[lIdx].Clone();
            }

            this.SetConnectionNum(csOrgData.GetConnectionNum());
            for (long lIdx = 0; lIdx < this.m_lTranInfoNum; lIdx++)
            {
                this.m_csTranInfo[lIdx] = csOrgData.m_csTranInfo[lIdx].Clone();
            }

            // Here the control values are cloned directly, so the source must have both set. Clone
            // goes through the setters instead, which leave null values null.
            this.m_csCtlInitInfo = csOrgData.m_csCtlInitInfo.Clone() as McInitialInfo;
            this.m_csCtlProptyInfo = csOrgData.m_csCtlProptyInfo.Clone() as McPropertyInfo;

            // Returns true on every path that completes.
            return true;
        }

        /// <summary>
        /// デコードされたバージョンを取得する
        /// </summary>
        /// <returns>デコードされたバージョン</returns>
        public string GetDecodedVersion()
        {
            return this.m_sDecodedVersion;
        }

        public string GetNowVersion()
        {
            // Current format version text that PostDeserialize compares against.
            return "1.00";
        }

        public void SetNowVersion()
        {
            this.m_sDecodedVersion = this.GetNowVersion();
        }

        public virtual void PostDeserialize()
        {
            // Only the stamp is updated; no field data is converted.
            if (this.GetDecodedVersion() != this.GetNowVersion())
            {
                this.SetNowVersion();
            }
        }

        #region IDeserializationCallback メンバ

        /// <summary>
        /// Runs after the formatter has filled the fields, including m_sDecodedVersion with the
        /// saved version.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object csObj)
        {
            //バージョン依存のデシリアライズ後処理
            this.PostDeserialize();
        }

        #endregion

        /// <summary>
        /// Serialized, so it carries the saved version into PostDeserialize.
        /// </summary>
        private string m_sDecodedVersion;
    }
}
