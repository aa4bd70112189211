/*
 * Makes a deep copy of a data object by serializing it with BinaryFormatter into an in-memory
 * stream and deserializing the bytes back into a new object graph; a null argument yields null.
 */
using CommonMP.HYSSOP.Interface ;
using CommonMP.HYSSOP.Interface.HSData ;	// データインターフェース


namespace CommonMP.HYSSOP.CoreImpl.HSTools
{

	//================================================================
	/// <summary>
	/// データの複写
	/// </summary>
	//================================================================
    public class HySDataDuplicate : HySRoot
    {

    	//================================================================
    	/// <summary>
    	/// データを複写する
    	/// </summary>
    	/// <param name="csData">
    	/// <para>[in] データ</para>
    	/// </param>
    	/// <returns>
    	/// <para>成功:複写したデータ</para>
    	/// <para>失敗:null</para>
    	/// </returns>
    	//================================================================
		public static HySDataRoot DuplicateData( HySDataRoot csData )
    	{
		    HySDataRoot csRes = null ;

			if( csData != null )
			{
				//==========================================================
				// データをMemoryStreamにコピー
				//==========================================================
				System.IO.MemoryStream mems = new System.IO.MemoryStream();
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				// Every object in the graph must be serializable, or Serialize throws; nothing
				// here catches it, so the exception reaches the caller.
				bf.Serialize(mems, csData);


				//==========================================================
				// MemoryStreamからデータを復元
				// ※読み込みのため先頭に戻す
				//==========================================================
				mems.Seek(0, System.IO.SeekOrigin.Begin);
				// The result is a separate object graph, so changing it does not affect csData;
				// unlike HySFile, no binder limits the types read back here.
				csRes = (HySDataRoot)bf.Deserialize(mems);


				//==========================================================
				// 解放
				//==========================================================
				mems        = null ;
				bf          = null ;
			}	

			return csRes;
    	}
    }
}
