using Marathon;

/// <summary>
/// Shares the game's invitation text with the store link through the OS share sheet.
/// </summary>
public class ShareImage : Singleton<ShareImage>
{
	private const string storeLink = "https://play.google.com/store/apps/details?id=com.example.birdcrash";

	public void ShareOsContentTypeText()
	{
		string shareText;
		if (Util.IsKorean)
		{
			shareText = "혹시 날아가는 새 떨어트려봤니?  본격 FPS 슈팅 새 사냥 게임!  귀여운 고양이 버키와 함께 새잡으러 떠나요~!";
		}
		else
		{
			shareText = "Have you ever hunt flying bird? Authentic FPS shooter game bird hunting!  Let's leave to hunt bird with Bucky!";
		}

		SPShareUtility.ShareMedia(string.Empty, shareText + "\n" + storeLink);
	}
}
