using System;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// セルID管理データ
    /// </summary>
    [Serializable]
    public class McCellIDMngData
    {
    }
}
