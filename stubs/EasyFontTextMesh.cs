// Working replacement for the EasyFontTextMesh plug-in: a text label component with its Text, nothing
// drawn.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public string Text;
}
