/*
 * Turns one line of typed text into mouse, key and touch input on EngineStandIn, runs enough
 * frames for the game's behaviours to see that input, and renders the current GUI screen and
 * gameplay state as text. Run parses the command and dispatches it. Tap and Find find a target, a
 * GUIItem on the current screen or an Id in the current room, and pass its screen point to Click.
 * Items, Under and Show all walk the transform tree of the GUIItemsManager that the GameScene
 * currently shows. Show keeps mLastView so the camera line is repeated only when it changes.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the player's and the engine's part: each typed command becomes input and frames, and Show
/// describes what is on the screen.
/// </summary>
public class CommandRunner
{
	readonly GameScene mScene;
	/// <summary>
	/// The camera and hint-arrow line that Show printed last; it starts empty, so the first
	/// gameplay Show always prints it.
	/// </summary>
	string mLastView = string.Empty;

	public CommandRunner(GameScene scene)
	{
		mScene = scene;
	}

	public static void Frames(int count)
	{
		// Stops early once Application.Quit has set QuitRequested, so the remaining frames of a
		// command are skipped after a quit.
		for (int i = 0; i < count && !EngineStandIn.QuitRequested; i++)
			EngineStandIn.Frame();
	}

	// Runs one command; false when the player quits.
	public bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// An empty or blank line gives an empty command, which matches nothing and ends as an
		// unknown command.
		string command = words.Length > 0 ? words[0].ToLowerInvariant() : string.Empty;
		string rest = string.Join(" ", words.Skip(1));
		float a, b;
		if (command == "quit")
			return false;
		// Each branch runs the frames that consume the input it set. wait turns seconds into
		// frames, so wait 1 at the default 1/30 s runs 30 frames. A command whose numbers fail to
		// parse falls through to the unknown-command message, while show runs no frames and prints
		// nothing here.
		if (command == "tap")
			Tap(rest);
		else if (command == "find")
			Find(rest);
		else if (command == "back")
		{
			EngineStandIn.PressKey(KeyCode.Escape);
			// The escape flag is cleared after the first frame, so the second frame is one more
			// Update without the key.
			Frames(2);
		}
		else if (command == "wait" && float.TryParse(rest, out a))
			Frames((int)Math.Round(a / EngineStandIn.FrameTime));
		else if (command == "drag" && words.Length == 3 && float.TryParse(words[1], out a) && float.TryParse(words[2], out b))
		{
			// Press, move and release each get their own frame, so GetMouseButtonDown, the GetAxis
			// delta and GetMouseButtonUp are seen separately. On a 1024 by 768 screen, drag 100 0
			// goes from (512, 384) to (612, 384).
			EngineStandIn.PressMouse(Screen.width / 2f, Screen.height / 2f);
			Frames(1);
			EngineStandIn.MoveMouse(Screen.width / 2f + a, Screen.height / 2f + b);
			Frames(1);
			EngineStandIn.ReleaseMouse(Screen.width / 2f + a, Screen.height / 2f + b);
			Frames(1);
		}
		else if (command == "pinch" && float.TryParse(rest, out a))
		{
			// Two touches lie on a horizontal line through the centre: first 200 pixels apart,
			// then 200 + a apart, then ended. pinch -100 brings them to 100 apart.
			Pinch(TouchPhase.Moved, 200);
			Pinch(TouchPhase.Moved, 200 + a);
			Pinch(TouchPhase.Ended, 200 + a);
		}
		else if (command != "show")
			Console.WriteLine("Unknown command: " + line.Trim());
		return true;
	}

	static void Pinch(TouchPhase phase, float distance)
	{
		float x = Screen.width / 2f, y = Screen.height / 2f;
		EngineStandIn.SetTouches(new Touch(phase, new Vector2(x - distance / 2, y)), new Touch(phase, new Vector2(x + distance / 2, y)));
		Frames(1);
	}

	static void Click(float x, float y)
	{
		EngineStandIn.PressMouse(x, y);
		Frames(1);
		EngineStandIn.ReleaseMouse(x, y);
		Frames(2);
	}

	void Tap(string name)
	{
		// Matches the exact, case-sensitive name against active items only; when names repeat, the
		// first in depth-first order wins.
		GUIItem item = Items().FirstOrDefault(i => i.name == name);
		if (item == null)
		{
			Console.WriteLine("No item " + name + " on this screen");
			return;
		}
		// Clicks the centre of the item's screen rectangle.
		Rect rect = item.GetComponent<GUITexture>().GetScreenRect();
		Click(rect.x + rect.width / 2, rect.y + rect.height / 2);
	}

	// Taps the room object with that Id where the main camera shows it.
	void Find(string name)
	{
		GameObject room = mScene.Manager.CurrentlevelPrefab;
		// Only direct children of the room are searched, and the typed name is upper-cased to
		// match the ids. OrderBy puts false before true, so an object not yet clicked is chosen
		// over a clicked one with the same id.
		Id[] things = room == null ? new Id[0] : room.transform.Cast<Transform>().Select(t => t.GetComponent<Id>())
			.Where(i => i != null && i.getID() == name.ToUpperInvariant()).OrderBy(i => i.isClicked()).ToArray();
		if (things.Length == 0)
		{
			Console.WriteLine("No object " + name + " in the room");
			return;
		}
		Vector3 point = Camera.main.WorldToScreenPoint(things[0].transform.position);
		// A z at or below 0 means the point is behind the camera. Rect.Contains also rejects
		// points on the right or top edge.
		if (point.z <= 0 || !new Rect(0, 0, Screen.width, Screen.height).Contains(point))
			Console.WriteLine(name + " is not in view");
		else
			Click(point.x, point.y);
	}

	GUIItem[] Items()
	{
		GUIItemsManager screen = mScene.Screens.mcurGUIItemsManager;
		// Includes nested items but not inactive ones, so Tap cannot reach a hidden button.
		return screen == null ? new GUIItem[0] : Under(screen.transform).Select(t => t.GetComponent<GUIItem>()).Where(i => i != null && i.gameObject.activeInHierarchy).ToArray();
	}

	// Every transform below the parent, shown or not.
	public static Transform[] Under(Transform parent)
	{
		// Depth-first: each child comes before its own children.
		return parent.Cast<Transform>().SelectMany(t => new[] { t }.Concat(Under(t))).ToArray();
	}

	public string Show()
	{
		StringBuilder text = new StringBuilder();
		GUIItemsManager screen = mScene.Screens.mcurGUIItemsManager;
		// The header line holds the screen name without the clone suffix, then every active item,
		// picture or text in tree order.
		text.Append("[" + (screen == null ? "no screen" : screen.name.Replace("(Clone)", "")) + "]");
		foreach (Transform t in screen == null ? new Transform[0] : Under(screen.transform))
		{
			if (!t.gameObject.activeInHierarchy) continue;
			GUIItem item = t.GetComponent<GUIItem>();
			GUITexture picture = t.GetComponent<GUITexture>();
			GUIText label = t.GetComponent<GUIText>();
			// A transform with a GUIItem is listed by name only, even though it also has a
			// picture. Plain pictures show their texture name and texts show their string.
			if (item != null)
				text.Append(" " + t.name + (item.mbDisabled ? "(disabled)" : ""));
			else if (picture != null)
				text.Append(" " + t.name + "=" + (picture.texture == null ? "none" : picture.texture.name));
			else if (label != null)
				text.Append(" " + t.name + "=\"" + label.text + "\"");
		}
		text.AppendLine();
		// Loading, Ready and Go each get a line of their own while active.
		foreach (GameObject shown in new[] { mScene.Loading, mScene.Ready, mScene.Go })
			if (shown.activeInHierarchy)
				text.AppendLine(shown.name);
		// Gameplay details appear only while GamePlay is active and a level prefab is loaded.
		if (mScene.GamePlay.activeSelf && mScene.Manager.CurrentlevelPrefab != null)
		{
			text.AppendLine("Level " + mScene.LevelText.text + "  Time " + mScene.TimeText.text + "  Left " + mScene.CountText.text);
			text.AppendLine("Boards: " + string.Join(" | ", mScene.Boards.Select(Face)));
			string view = (mScene.HintArrow.GetComponent<Renderer>().enabled ? "Hint arrow at " + mScene.HintArrow.transform.position + "  " : "")
				+ "Camera turned " + mScene.MainCamera.transform.eulerAngles + " field of view " + mScene.MainCamera.fieldOfView.ToString("F0");
			// The assignment inside the call updates mLastView only when the line is printed, so
			// an unchanged camera and arrow produce no line.
			if (view != mLastView)
				text.AppendLine(mLastView = view);
		}
		return text.ToString();
	}

	// The face labelToFind reports as active is the one label writes to.
	static string Face(label board)
	{
		// activeSides() equal to 1 picks child 0, Front; any other value picks Back.
		TextMesh face = board.childs[board.GetComponent<labelToFind>().activeSides() == 1 ? 0 : 1].GetComponent<TextMesh>();
		return face.text == string.Empty ? "(blank)" : face.text;
	}
}
