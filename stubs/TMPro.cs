// Stand-in for TextMeshPro's text component: only the member the scripts use. Not TextMeshPro itself.
namespace TMPro;

public class TMP_Text : UnityEngine.Component
{
    public string text;
}
