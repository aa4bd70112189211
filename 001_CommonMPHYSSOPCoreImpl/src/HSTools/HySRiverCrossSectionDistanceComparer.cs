/*
 * Orders river cross-section data by the distance of their distance post, smallest first; both
 * cross-section file writers sort with it.
 */
using System.Collections.Generic;

using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
    //##################################################################################################
    /// <summary>
    /// 河道横断面データ距離標比較クラス
    /// </summary>
    //##################################################################################################
    public class HySRiverCrossSectionDistanceComparer : IComparer<HySGeoRiverCrossSectionData>
    {

	    //================================================================
	    /// <summary>
	    /// 河道横断面データの比較
	    /// </summary>
        /// <param name="x">
        /// <para>[in] 横断面データ</para>
        /// </param> 
        /// <param name="y">
        /// <para>[in] 横断面データ</para>
        /// </param> 
	    //================================================================
        public int Compare(HySGeoRiverCrossSectionData x, HySGeoRiverCrossSectionData y)
        {
            // The sign of the difference picks the result: 1.2 against 3.4 gives -1, equal
            // distances give 0, and a larger first distance gives 1. A null section or distance
            // post throws.
            if (x.GetGeoRiverDistancePost().GetDistance() - y.GetGeoRiverDistancePost().GetDistance() < 0)
            {
                return -1;
            }
            else if (x.GetGeoRiverDistancePost().GetDistance() - y.GetGeoRiverDistancePost().GetDistance() == 0)
            {
                return 0;
            }
            else
            {
                return 1;
            }

        }

    }
}
