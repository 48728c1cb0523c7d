using System.Linq;
using UnityEngine;

// Steps a sprite through the frames of an animation on the frame loop. The frames are the atlas
// sprites named SpriteBaseName + animation name + "_" + frame number (from 1), e.g. "Normal_" +
// "Jump1" gives Normal_Jump1_1, Normal_Jump1_2, ...
public class SpriteAnimator : MonoBehaviour {

	public UISprite Sprite;

	public string SpriteBaseName;

	string[] _frames = new string[0];
	bool _loop;
	int _fps;
	int _index;
	float _elapsed;

	public void PlayAnimation(string name, bool loop, int fps) {
		string prefix = SpriteBaseName + name + "_";
		int number;
		_frames = Sprite.atlas == null ? new string[0] : Sprite.atlas.GetListOfSprites()
			.Where(s => s.StartsWith(prefix) && int.TryParse(s.Substring(prefix.Length), out number))
			.OrderBy(s => int.Parse(s.Substring(prefix.Length))).ToArray();
		_loop = loop;
		_fps = fps;
		_index = 0;
		_elapsed = 0;
		ShowFrame();
	}

	void ShowFrame() {
		if (_frames.Length == 0) return;
		Sprite.spriteName = _frames[_index];
		Sprite.MakePixelPerfect();
	}

	void Update() {
		if (_frames.Length < 2 || _fps <= 0) return;
		_elapsed += Time.deltaTime;
		int index = (int)(_elapsed * _fps);
		// A one-shot animation holds its last frame.
		index = _loop ? index % _frames.Length : Mathf.Min(index, _frames.Length - 1);
		if (index != _index) {
			_index = index;
			ShowFrame();
		}
	}
}
