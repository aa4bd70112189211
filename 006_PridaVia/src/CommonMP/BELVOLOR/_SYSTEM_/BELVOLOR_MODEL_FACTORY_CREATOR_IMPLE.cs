using CommonMP.BELVOLOR.Interface.Model;

namespace CommonMP.BELVOLOR._SYSTEM_
{
	public class BELVOLOR_MODEL_FACTORY_CREATOR_IMPLE : BELVOLOR_MODEL_FACTORY_CREATOR
	{
		/// <summary>
		/// Entry point the BELVOLOR system calls to obtain this library's model factory; each call
		/// returns a new factory.
		/// </summary>
		public McModelFactory CreateFactory()
		{
			return new PridaVia.ToolFactory();
		}
	}
}
