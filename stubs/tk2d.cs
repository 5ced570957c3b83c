// Stand-in for 2D Toolkit (tk2d), not the toolkit itself: sprites keep a sprite name and a colour,
// text meshes keep their text, and a UI item is a button that the host clicks. Nothing is drawn.
// Only the members that src/ or host/ call.
using UnityEngine;

public class tk2dSpriteDefinition {
	public string name;
}

public class tk2dSprite : Component {
	public Color color = new Color(1, 1, 1, 1);
	public tk2dSpriteDefinition CurrentSprite = new tk2dSpriteDefinition();
	public void SetSprite(string name) {
		CurrentSprite = new tk2dSpriteDefinition { name = name };
	}
}

public class tk2dTextMesh : Component {
	public string text = "";
	public void Commit() {}
}

/// <summary>A button: a click raises OnClick, then sends the method name to the target the scene set.</summary>
public class tk2dUIItem : Component {
	public event System.Action OnClick;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName;
	public void Click() {
		OnClick?.Invoke();
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
	}
}
