// Stand-in for TextMesh Pro's UI text (TMPro.TextMeshProUGUI): a Graphic that holds its text; colour and rectTransform come from Graphic.
namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.UI.Graphic
	{
		public string text { get; set; } = "";
	}
}
