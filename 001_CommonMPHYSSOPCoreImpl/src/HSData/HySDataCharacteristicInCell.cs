using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// セル内の各値の特性（名称・種別・単位）
   /// </summary>
   [Serializable]
   public class HySDataCharacteristicInCell
   {
      /// <summary>値の名称</summary>
      public string[] m_sDataName;
      /// <summary>値の種別</summary>
      public HySObjectKind[] m_csDataKind;
      /// <summary>値の単位</summary>
      public string[] m_sUnit;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="lDataNum">セル内の値の数</param>
      public HySDataCharacteristicInCell(long lDataNum)
      {
         // Each of the three arrays gets lDataNum slots, so every valid index runs from 0 to
         // lDataNum - 1 and the same index names, types and gives a unit to one value; for
         // example, 3 gives indexes 0, 1 and 2.
         m_sDataName = new string[lDataNum];
         m_csDataKind = new HySObjectKind[lDataNum];
         m_sUnit = new string[lDataNum];
      }
      /// <summary>
      /// 複製を作る
      /// </summary>
      public object Clone()
      {
         // The new object gets fresh arrays of the same length, but CopyTo copies only the element
         // references, so the kind objects are shared with the original.
         HySDataCharacteristicInCell csNew = new HySDataCharacteristicInCell(GetDataNumber());
         m_sDataName.CopyTo(csNew.m_sDataName, 0);
         m_csDataKind.CopyTo(csNew.m_csDataKind, 0);
         m_sUnit.CopyTo(csNew.m_sUnit, 0);
         return csNew;
      }
      /// <summary>
      /// セル内の値の数を取得する
      /// </summary>
      public long GetDataNumber()
      {
         // The count is read from the kind array alone, which matches the other two only while all
         // three keep the length set in the constructor.
         return m_csDataKind.Length;
      }
      /// <summary>
      /// 値の種別を取得する
      /// </summary>
      public HySObjectKind GetDataKind(long lIdx)
      {
         // An index outside 0 to count - 1 throws IndexOutOfRangeException.
         return m_csDataKind[lIdx];
      }
      /// <summary>
      /// 値の特性を設定する
      /// </summary>
      public void SetDataKind(long lIdx, string sName, HySObjectKind csKind, string sUnit)
      {
         // The name, kind and unit are written to the same index so the three arrays stay aligned.
         m_sDataName[lIdx] = sName;
         m_csDataKind[lIdx] = csKind;
         m_sUnit[lIdx] = sUnit;
      }
   }
}
