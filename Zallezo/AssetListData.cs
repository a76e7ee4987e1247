namespace Zallezo
{
	/// <summary>
	/// One entry of the asset bundle list: the bundle's version and how it is loaded.
	/// </summary>
	public class AssetListData
	{
		public int version;
		public int load_type;

		public AssetListData(int version, int load_type)
		{
			this.version = version;
			this.load_type = load_type;
		}
	}
}
