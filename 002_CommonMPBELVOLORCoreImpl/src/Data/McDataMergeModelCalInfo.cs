/*
 * Per-run calculation data of a data-merge model. It holds the data dimension, the one-, two- or
 * three-dimensional array of received cell data chosen by m_lDataDim, the input count with its
 * connection data, and per-input index tables for reading and writing values inside a cell.
 * CopyInfo deep-copies all of this from another instance of the same type, and Clone builds on it.
 * The version methods keep the stored format version at "1.00" after deserialization.
 */
using CommonMP.BELVOLOR.Interface.Data;
using System;
using System.Runtime.Serialization;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    [Serializable]
    public class McDataMergeModelCalInfo
        : McCalInfo, HySVersionManagement, IDeserializationCallback
    {
        #region メンバ

        /// <summary>
        /// Selects which received-cell array is in use, 1, 2 or 3; the default -1 means none
        /// applies.
        /// </summary>
        public long m_lDataDim = -1;              //次元数

        /// <summary>
        /// Sizes of the received-cell array per dimension; CopyInfo uses only the first m_lDataDim
        /// of them for allocation.
        /// </summary>
        public long m_lDim1Num = -1;
        public long m_lDim2Num = -1;
        public long m_lDim3Num = -1;

        //制御ロジック管理の変更（入力数を持つ必要がある）
        public long m_lInputNum;
        /// <summary>
        /// CopyInfo copies this through the McMergeConnection copy constructor instead of sharing
        /// the source's object.
        /// </summary>
        public McDataMergePropertyInfo.McMergeConnection m_csConnectionData;

        //連系では入力数を取るのが面倒なので、テーブル生成しちゃいましょう。
        public long m_lValNumInCell;
        /// <summary>
        /// Only the array matching m_lDataDim is filled by CopyInfo; the other two stay as they
        /// were.
        /// </summary>
        public HySCellData[] m_csD1RcvCellData;
        public HySCellData[,] m_csD2RcvCellData;
        public HySCellData[,,] m_csD3RcvCellData;
        /// <summary>
        /// One entry per input, sized by m_lInputNum.
        /// </summary>
        public long[] m_lInCnctnIdxNum;
        /// <summary>
        /// Indexed [input, value in cell] and sized m_lInputNum by m_lValNumInCell; e.g. 2 inputs
        /// with 3 values per cell give 6 entries in this table and in m_lWriteIdxInCell.
        /// </summary>
        public long[,] m_lReadIndexInCell;
        public long[,] m_lWriteIdxInCell;

        #endregion

        #region publicメソッド

        public McDataMergeModelCalInfo()
            : base()
        {
            this.SetNowVersion();
        }

        /// <summary>
        /// 複製の作成
        /// </summary>
        /// <returns>生成した複製</returns>
        public override Interface.Data.McCalInfo Clone()
        {
            McDataMergeModelCalInfo csNewInfo = new McDataMergeModelCalInfo();
            // All state comes from CopyInfo, so the fields it copies define what a clone holds.
            csNewInfo.CopyInfo(this);
            return csNewInfo;
        }

        /// <summary>
        /// 元となった情報の複写
        /// </summary>
        /// <param name="csOrgInfo">元となった情報のインスタンス</param>
        /// <returns>上手くいったか</returns>
        public override bool CopyInfo(Interface.Data.McCalInfo csOrgInfo)
        {
            // A source of another type is ignored, and CopyInfo still returns true.
            McDataMergeModelCalInfo csOrg = csOrgInfo as McDataMergeModelCalInfo;
            if (csOrg != null)
            {
                this.m_lInputNum = csOrg.m_lInputNum;
                // When the source has no connection data, this object's previous value is kept,
                // not cleared.
                if (csOrg.m_csConnectionData != null)
                {
                    this.m_csConnectionData
                        = new McDataMergePropertyInfo.McMergeConnection(csOrg.m_csConnectionData);
                }
                this.m_lDataDim = csOrg.m_lDataDim;
                this.m_lDim1Num = csOrg.m_lDim1Num;
                this.m_lDim2Num = csOrg.m_lDim2Num;
                this.m_lDim3Num = csOrg.m_lDim3Num;
                // Only the array for the source's dimension is copied, element by element via
                // Clone, so every slot of that array must be non-null; with the default -1, no
                // cell array is copied.
                if (csOrg.m_lDataDim == 1)
                {
                    this.m_csD1RcvCellData = new HySCellData[csOrg.m_lDim1Num];
                    for (long lIdx0 = 0; lIdx0 < csOrg.m_lDim1Num; lIdx0++)
                    {
                        this.m_csD1RcvCellData[lIdx0] = csOrg.m_csD1RcvCellData[lIdx0].Clone();
                    }
                }
                else if (csOrg.m_lDataDim == 2)
                {
                    this.m_csD2RcvCellData = new HySCellData[csOrg.m_lDim1Num, csOrg.m_lDim2Num];
                    for (long lIdx0 = 0; lIdx0 < csOrg.m_lDim1Num; lIdx0++)
                    {
                        for (long lIdx1 = 0; lIdx1 < csOrg.m_lDim2Num; lIdx1++)
                        {
                            this.m_csD2RcvCellData[lIdx0, lIdx1]
                                = csOrg.m_csD2RcvCellData[lIdx0, lIdx1].Clone();
                        }
                    }
                }
                else if (csOrg.m_lDataDim == 3)
                {
                    this.m_csD3RcvCellData = new HySCellData[csOrg.m_lDim1Num, csOrg.m_lDim2Num, csOrg.m_lDim3Num];
                    for (long lIdx0 = 0; lIdx0 < csOrg.m_lDim1Num; lIdx0++)
                    {
                        for (long lIdx1 = 0; lIdx1 < csOrg.m_lDim2Num; lIdx1++)
                        {
                            for (long lIdx2 = 0; lIdx2 < csOrg.m_lDim3Num; lIdx2++)
                            {
                                this.m_csD3RcvCellData[lIdx0, lIdx1, lIdx2]
                                    = csOrg.m_csD3RcvCellData[lIdx0, lIdx1, lIdx2].Clone();
                            }
                        }
                    }
                }
                this.m_lValNumInCell = csOrg.m_lValNumInCell;
                // These tables are rebuilt from m_lInputNum and m_lValNumInCell, both already
                // taken from the source, and filled from the source's tables of the same shape.
                this.m_lInCnctnIdxNum = new long[this.m_lInputNum];
                this.m_lReadIndexInCell = new long[this.m_lInputNum, this.m_lValNumInCell];
                this.m_lWriteIdxInCell = new long[this.m_lInputNum, this.m_lValNumInCell];
                for (int i = 0; i < this.m_lInputNum; i++)
                {
                    this.m_lInCnctnIdxNum[i] = csOrg.m_lInCnctnIdxNum[i];
                    for (int j = 0; j < this.m_lValNumInCell; j++)
                    {
                        this.m_lReadIndexInCell[i, j] = csOrg.m_lReadIndexInCell[i, j];
                        this.m_lWriteIdxInCell[i, j] = csOrg.m_lWriteIdxInCell[i, j];
                    }
                }
            }
            // Returns true whether or not anything was copied.
            return true;
        }
        #endregion

        #region バージョン対応について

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

        public virtual void PostDeserialize()
        {
            // Only the stamp is replaced; no field is converted.
            if (this.GetDecodedVersion() != this.GetNowVersion())
            {
                this.SetNowVersion();
            }
        }
        #endregion

        #region IDeserializationCallback メンバ

        void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object csObj)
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
