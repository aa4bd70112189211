/*
 * Gives the cell-array transfer property a mesh reading: the inherited dimension counts are read
 * out as latitude, longitude and altitude cell counts, beside a mesh kind that starts as LATTICE
 * and has no setter in this class.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// メッシュ型の接続の伝送プロパティ：メッシュの種類と経度・緯度・高さのセル数
    /// </summary>
    [Serializable]
    public class McGeoMeshTranInfoPropertyInfo : McCellArrayTranInfoPropertyInfo
    {
        /// <summary>メッシュの種類</summary>
        protected HySGeoMesh.MESH_DATA_KIND m_eKind = HySGeoMesh.MESH_DATA_KIND.LATTICE;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public McGeoMeshTranInfoPropertyInfo(HySID csLibraryID, HySObjectKind csTranInfoKind)
            : base(csLibraryID, csTranInfoKind)
        {
        }
        /// <summary>メッシュの種類を取得する</summary>
        public HySGeoMesh.MESH_DATA_KIND GetKind()
        {
            return m_eKind;
        }
        /// <summary>経度方向のセル数を取得する</summary>
        public long GetLonDim()
        {
            // Longitude is the second dimension, not the first.
            return m_lDim2;
        }
        /// <summary>緯度方向のセル数を取得する</summary>
        public long GetLatDim()
        {
            // Latitude is the first dimension, so a grid of 30 latitude by 40 longitude cells has
            // m_lDim1 = 30 and m_lDim2 = 40.
            return m_lDim1;
        }
        /// <summary>高さ方向のセル数を取得する</summary>
        public long GetAltDim()
        {
            return m_lDim3;
        }
        /// <summary>メッシュ内の値の数を取得する</summary>
        public long GetDimInMesh()
        {
            return m_lDimInCell;
        }
    }
}
