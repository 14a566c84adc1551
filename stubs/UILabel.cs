// Stand-in for NGUI's UILabel, written for this project from the scripts' calls; not NGUI's code.
// Nothing is rendered; the host prints the text.
public class UILabel : UnityEngine.MonoBehaviour
{
	public string text = "";
}
