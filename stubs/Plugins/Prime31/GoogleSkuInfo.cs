// Stand-in for Prime31's GoogleSkuInfo: a product's details as the store reports them.
namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string productId;
		public string price;
	}
}
