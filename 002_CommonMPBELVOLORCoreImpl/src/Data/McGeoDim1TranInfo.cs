/*
 * Holds a one-dimensional array of cell data exchanged between model elements, extending
 * HySGeoDim1Data with connection, receive and send bookkeeping kept in a McTranInfoCommon object.
 * The public constructor sizes the cell array from a McCellArrayTranInfoPropertyInfo, and
 * SetProperty later wires receive and send cell data to the patterns that property supplies,
 * linking each back to this object. Connection and element queries are forwarded to that common
 * object. Clone and CopyInfo duplicate the data together with the common info, LatestDataCopy
 * copies only when the source passes the Before check, and a version string is reset after
 * deserialization.
 */
using System;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;

using CommonMP.BELVOLOR.CoreImpl.Data.TranInfo;
using CommonMP.BELVOLOR.Interface.Controller;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// 一次元の定位置データの交換用モデルデータ作成入力クラス
    /// </summary>
    [Serializable()]
    public class McGeoDim1TranInfo : HySGeoDim1Data, McTranInfoIFGeoType, McTimeRecordIF
    {
        /// <summary>
        /// Shared connection, receive and send state. The public and protected constructors keep
        /// this initializer's object, while the internal one sets it to null.
        /// </summary>
        protected McTranInfoCommon                  m_csCommonInfo = new McTranInfoCommon();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="csPropertyInfo"></param>
        public McGeoDim1TranInfo(McPropertyInfoRoot csPropertyInfo)
            : base(((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim1(),
                    ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDimInCell())
        {
            // Every cast here requires csPropertyInfo to be a McCellArrayTranInfoPropertyInfo; any
            // other type makes the constructor throw InvalidCastException.
            long lCellDim = ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDim1();
            long lDimInCell = ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetDimInCell();

            {// 受信パターンよりセルあたりのデータ数の作成
                // When a send pattern exists, its GetDimension overwrites lDimInCell through the
                // ref argument, so the pattern's per-cell count wins over the property's. For
                // example, a property giving 4 values per cell and a pattern giving 2 leads to
                // Init with 2.
                McTranInfoPattern   csPattern =
                            ((McCellArrayTranInfoPropertyInfo)csPropertyInfo).GetSendTranInfoPattern() as McTranInfoPattern;

                if (csPattern != null)
                {
                    long lDim1 = 0, lDim2 = 0, lDim3 = 0;
                    csPattern.GetDimension(ref lDim1, ref lDim2, ref lDim3, ref lDimInCell);
                }
            }

            // Re-sizes the array with the possibly changed per-cell count, since the base
            // constructor already used the property's value.
            Init(lCellDim, lDimInCell, true);

            SetCellIDMngData(((McCellArrayTranInfoPropertyInfo)
                                        csPropertyInfo).GetCellIDMngData() as HySCellIDManageData);
            // The receive cell data is created from the property info and then pointed back at
            // this object so it can reach the array it fills.
            m_csCommonInfo.CreateMcReceiveCellData((McCellArrayTranInfoPropertyInfo)csPropertyInfo);
            m_csCommonInfo.GetReceiveCellData().SetTranInfo(this);

            SetNowVersion();
        }

        /// <summary>
        /// Used by Clone; the field initializer still supplies a fresh common info object, which
        /// CopyInfo then fills.
        /// </summary>
        protected McGeoDim1TranInfo(long lCellDim, long lDataDimInCell)
            : base(lCellDim, lDataDimInCell)
        {
            SetNowVersion();
        }

        internal McGeoDim1TranInfo(long lCellDim, long lDataDimInCell, bool bSW)
            : base(lCellDim, lDataDimInCell)
        {
            // With no common info, CopyInfo skips that part. SetCellDataCharacteristic and the
            // forwarding getters dereference this field and throw NullReferenceException on such
            // an instance.
            m_csCommonInfo = null;

            SetNowVersion();
        }


        #region 全モデルのインスタンスに同じなもの
        /// <summary>
        ///     セルの属性の設定
        /// </summary>
        /// <param name="csCellChara">セルの属性</param>
        public override void SetCellDataCharacteristic
                            (HySDataCharacteristicInCell csCellChara)
        {
            base.SetCellDataCharacteristic(csCellChara);
            // Keeps the common info's characteristic in step with the one held by the base array.
            m_csCommonInfo.SetCellDataCharacteristic(csCellChara);
        }

        /// <summary>
        /// 引数の交換情報と種類として同じものであるかどうかをチェックする
        /// </summary>
        /// <param name="csTranInfo">比較する交換情報</param>
        /// <returns>種類として同じならtrue、違うならfalse</returns>
        public virtual bool SameKind(McTranInfo csTranInfo)
        {
            bool bResult = false;

            // The is test also accepts subclasses, so any derived transfer object counts as the
            // same kind; null gives false.
            if (csTranInfo != null && csTranInfo is McGeoDim1TranInfo)
            {
                bResult = true;
            }

            return bResult;
        }

        /// <summary>
        /// 内部データの削除
        /// </summary>
        public virtual void ResetData()
        {
            // Replaces the array with a new empty one of the same cell count and per-cell size.
            // Settings made on the old array object, such as its characteristic or cell ID data,
            // are not copied across here.
            long lDataDimInCell =
                m_csCellData.GetDataDimentionInCell();

            m_csCellData = new HySD1CellArrayData(m_lCellDim, lDataDimInCell);
        }

        /// <summary>
        /// 自分と同じ情報を持つ交換データオブジェクトのコピーを返す
        /// </summary>
        /// <returns></returns>
        public virtual McTranInfo Clone()
        {
            // Builds through the protected constructor so the copy gets its own common info
            // object, then CopyInfo fills the data and common info from this.
            McGeoDim1TranInfo csTranInfo =
                new McGeoDim1TranInfo(m_lCellDim,
                    m_csCellData.GetDataDimentionInCell());

            csTranInfo.CopyInfo(this);
            return csTranInfo;
        }


        /// <summary>
        /// 交換情報のコピー
        /// </summary>
        /// <param name="csOrgInfo">交換情報のコピー元</param>
        /// <returns></returns>
        public virtual bool CopyInfo(McTranInfo csOrgInfo)
        {
            McGeoDim1TranInfo    csOrg = csOrgInfo as McGeoDim1TranInfo;
            if (csOrg == null)
            {
                return false;
            }

            // Copies the cell data before the common info; a source of another type returns false
            // earlier and leaves this object untouched.
            CopyData(csOrg);
            if (m_csCommonInfo != null)
            {
                m_csCommonInfo.CopyInfo(csOrg.m_csCommonInfo);
            }
            return true;
        }

        public virtual bool LastDataCopy(McTranInfo csOrgInfo)
        {
            // The cast throws InvalidCastException when the source does not implement
            // McTimeRecordIF; otherwise the result is LatestDataCopy's.
            return LatestDataCopy((McTimeRecordIF)csOrgInfo);
        }

        /// <summary>
        /// 最新の場合のみコピーする処理に必要なメソッド
        /// 
        /// MTでの時に必要になるメソッド
        /// </summary>
        /// <param name="csOrgInfo"></param>
        /// <returns></returns>
        public virtual bool LatestDataCopy(McTimeRecordIF csOrgInfo)
        {
            bool bResult = false;

            McGeoDim1TranInfo csOrg = csOrgInfo as McGeoDim1TranInfo;

            if(csOrg != null)
            {
                // Copies and returns true only when Before reports true for the source's last
                // time. Sources of another type, or ones the check rejects, give false with
                // nothing copied.
                if (Before(csOrg.GetLastTime()))
                {
                    bResult = true;
                    CopyInfo(csOrg);
                }
            }
            return bResult;
        }

        #endregion

        #region MakeRelayPortDataTransContinuity メンバ

        public virtual void MakeRelayPortDataTransContinuity(McTranInfo csOrgTran)
        {
        }

        #endregion

        #region McTranInfo メンバ

        #region 全モデル生成クラスで同じなもの

        /// <summary>
        /// Arguments that are not McCellArrayTranInfoPropertyInfo are ignored. Receive setup runs
        /// before send setup, and cell ID data is set last.
        /// </summary>
        public virtual void SetProperty(McPropertyInfoRoot csPropertyInfo)
        {
            McCellArrayTranInfoPropertyInfo csInfo =
                                csPropertyInfo as McCellArrayTranInfoPropertyInfo;
            if (csInfo == null)
            {
                return;
            }

            {// 受信の場合
                McTranInfoPattern csPattern =
                            csInfo.GetReceiveTranInfoPattern() as McTranInfoPattern;
                McReceiveCellData csData = m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;

                if (csPattern != null)
                {
                    // Creating the receive data replaces the object, so csData is fetched again
                    // before the interpolation type is applied to it and to the common info.
                    m_csCommonInfo.CreateMcReceiveCellData(csInfo);
                    csData = m_csCommonInfo.GetReceiveCellData() as McReceiveCellData;
                    csData.SetInterpolateType(csPattern.GetInterpolateType());
                    m_csCommonInfo.SetInterpolateType(csPattern.GetInterpolateType());
                }

                {
                    // Runs whether or not a receive pattern exists, using the receive data already
                    // held when there is none.
                    csData.SetCellDataGetter(csInfo.GetCellDataGetter());
                    csData.SetTranInfo(this);
                }
            }

            {// 送信の場合
                McTranInfoPattern csPattern = csInfo.GetSendTranInfoPattern() as McTranInfoPattern;
                if (csPattern != null)
                {
                    // 属性の設定
                    if (m_csCellData != null)
                    {
                        // Applies the send pattern's characteristic to the array before the send
                        // cell data is created.
                        m_csCellData.
                            SetCellDataCharacteristic(
                                        csPattern.GetCellDataCharacteristic());
                    }

                    m_csCommonInfo.CreateSendCellData(csInfo);
                    McSendCellData csData = 
                            m_csCommonInfo.GetSendCellData() as McSendCellData;

                    csData.SetTranInfoPattern(csPattern);
                    csData.SetID(csPattern.GetPatternID());

                    csData.SetTranInfo(this);
                }
                // Cell ID management data is taken from the property info even when no send
                // pattern is given.
                if (m_csCellData != null)  // セルデータを持つなら
                {
                    // セルID管理データの設定
                    HySCellIDManageData csCellIDData =
                                        csInfo.GetCellIDMngData() as HySCellIDManageData;
                    m_csCellData.SetCellIDMngData(csCellIDData);
                }
            }
        }

        public virtual void SetOnlineProperty(McPropertyInfoRoot csPropertyInfo)
        {
        }

        #endregion

        public virtual McTranCommonCellDataIF GetCommonInf()
        {
            return m_csCommonInfo;
        }

        public virtual HySID GetConnectionID()
        {
            return m_csCommonInfo.GetConnectionID();
        }

        public virtual HySString GetConnectionName()
        {
            return m_csCommonInfo.GetConnectionName();
        }

        public virtual HySID GetUpperElementID()
        {
            return m_csCommonInfo.GetUpperElementID();
        }

        public virtual HySID GetLowerElementID()
        {
            return m_csCommonInfo.GetLowerElementID();
        }

        public virtual McElement GetUpperElement()
        {
            return m_csCommonInfo.GetUpperElement();
        }

        public virtual McElement GetLowerElement()
        {
            return m_csCommonInfo.GetLowerElement();
        }

        public virtual McReceiveCellDataIF GetReceiveCellData()
        {
            return m_csCommonInfo.GetReceiveCellData();
        }

        public virtual McSendCellDataIF GetSendCellData()
        {
            return m_csCommonInfo.GetSendCellData();
        }

        #endregion

        #region McTranInfoIFGeoType メンバ

        /// <summary>
        /// Reports one dimension: lDim1 receives the cell count and the others are zeroed. A
        /// 50-cell array yields 50, 0, 0 and a return value of 1.
        /// </summary>
        public virtual long GetDimension(ref long lDim1, ref long lDim2, ref long lDim3)
        {
            lDim1 = m_csCellData.GetDimension1();
            lDim2 = 0;
            lDim3 = 0;

            return 1;
        }

        public virtual HySCellArray GetLastCellArrayData()
        {
            // Returns the live array rather than a copy, so changes made through it affect this
            // object.
            return m_csCellData;
        }

        public virtual HySObjectKind GetTranInfoKind()
        {
            return McTranInfoDefine.D1_GIS;
        }

        #endregion

        #region HySVersionManagement メンバ

        private string m_sDecodedVersion;
        public string GetDecodedVersion()
        {
            return this.m_sDecodedVersion;
        }
        public string GetNowVersion()
        {
            return "1.00";
        }
        public void SetNowVersion()
        {
            // Stamps the object with the current version; every constructor calls this.
            m_sDecodedVersion = this.GetNowVersion();
        }

        #endregion

        #region HySDataRoot メンバ

        public override void PostDeserialize()
        {
            base.PostDeserialize();

            // Once the base class finishes its own post-deserialization work, a stored version
            // that differs from "1.00" is overwritten with it.
            if (GetDecodedVersion() != GetNowVersion())
            { // 旧バージョンで作られたデータを読み込んだ場合
                SetNowVersion();
            }
        }
        // IDeserializationCallback メンバの明示的な実装
        void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object csObj)
        {
            // The runtime calls this once the deserialized object graph is complete, and it routes
            // into PostDeserialize.
            PostDeserialize();
        }

        #endregion
    }
}
