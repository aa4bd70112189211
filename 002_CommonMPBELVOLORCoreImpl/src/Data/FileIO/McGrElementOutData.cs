using System;

namespace CommonMP.BELVOLOR.CoreImpl.Data.FileIO
{
    /// <summary>
    /// グループ要素の保存データ
    /// </summary>
    [Serializable]
    public class McGrElementOutData : McCmnElementOutData
    {
    }
}
