// Stand-in for the MasterAudio asset (DarkTonic.MasterAudio): src/ only opens the namespace, so it holds one empty type. Not the real asset.
namespace DarkTonic.MasterAudio
{
	public static class MasterAudio
	{
	}
}
