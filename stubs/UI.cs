// Stand-ins for Unity's UI components (UnityEngine.UI.Image and TextMeshPro's TextMeshProUGUI):
// they hold what the host's `show` prints; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color;
        public float fillAmount = 1;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
