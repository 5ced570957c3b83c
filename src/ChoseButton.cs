/// <summary>
/// What a level button hands on: its sprites ([0] the pack background, [4] the lock mark), its
/// number text, and whether it is locked.
/// </summary>
public class ChoseButton {
	public tk2dSprite[] sprites;
	public tk2dTextMesh levelTextMesh;
	public bool isLocked;
}
