// Stand-in for UnityEngine.TextAsset: a .txt file under Resources.
namespace UnityEngine {
    public class TextAsset : Object {
        readonly string _text;
        public TextAsset(string text) { _text = text; }
        public string text { get { return _text; } }
        public override string ToString() { return _text; }
    }
}
