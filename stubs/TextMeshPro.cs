// A stand-in for TextMeshPro, not TextMeshPro: a text that the host reads.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
