using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR._SYSTEM_;

namespace CommonMP.BELVOLOR._SYSTEM_
{
    //BELVOLOR_MODEL_FACTORY_CREATORを継承 (BELVOLOR_MODEL_FACTORY_CREATOR_IMPLE.SystemFile.cs内にabstract attribute)
    //ライブラリが作成されるのはここから
    public class BELVOLOR_MODEL_FACTORY_CREATOR_IMPLE : BELVOLOR_MODEL_FACTORY_CREATOR
    {
        // モデルライブラリファクトリを生成して返す
        public McModelFactory CreateFactory()
        {
            //ここでライブラリ生成される
            return new PridaVia.SimpleDamModelFactory();
        }
    }
}
