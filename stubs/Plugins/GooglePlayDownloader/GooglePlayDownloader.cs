// Stand-in for the Google Play OBB downloader plug-in. The desktop player has no expansion
// files, so there is never a main OBB path.
public class GooglePlayDownloader
{
	public static string GetMainOBBPath(string expansionFilePath)
	{
		return null;
	}
}
