/*
 * Defines DragonBones value codes for armatures, displays, blending, bounding boxes and events,
 * plus the interfaces for time-driven objects, armature proxies and string-keyed event dispatch.
 * Several of these enums use -1 for None, so their default value 0 is a real member such as
 * BlendMode.Normal or DisplayType.Image, not None.
 */
namespace DragonBones {

	public enum ActionType {
		None = -1,
		Play = 0,
	}

	public enum AnimationFadeOutMode {
		None = 0,
		SameLayer = 1,
		SameGroup = 2,
		SameLayerAndGroup = 3,
		All = 4,
	}

	public enum ArmatureType {
		None = -1,
		Armature = 0,
		MovieClip = 1,
		Stage = 2,
	}

	public enum BlendMode {
		None = -1,
		Normal = 0,
		Add = 1,
		Alpha = 2,
		Darken = 3,
		Difference = 4,
		Erase = 5,
		HardLight = 6,
		Invert = 7,
		Layer = 8,
		Lighten = 9,
		Multiply = 10,
		Overlay = 11,
		Screen = 12,
		Subtract = 13,
	}

	internal enum BoneTransformDirty {
		None = 0,
		Self = 1,
		All = 2,
	}

	public enum BoundingBoxType {
		None = -1,
		Rectangle = 0,
		Ellipse = 1,
		Polygon = 2,
	}

	public enum DisplayType {
		None = -1,
		Image = 0,
		Armature = 1,
		Mesh = 2,
		BoundingBox = 3,
	}

	/// <summary>
	/// No member has the value 0, so an unset EventType field is neither None nor Frame nor Sound.
	/// </summary>
	public enum EventType {
		None = -1,
		Frame = 10,
		Sound = 11,
	}

	public interface IAnimateble {
		void AdvanceTime(float passedTime);
		WorldClock clock { get; set; }
	}

	public interface IArmatureProxy : IEventDispatcher<EventObject> {
		void _onClear();
		void Dispose(bool disposeProxy);
		Armature armature { get; }
		Animation animation { get; }
	}

	public interface IEventDispatcher<T> {
		bool HasEventListener(string type);
		void AddEventListener(string type, ListenerDelegate<T> listener);
		void RemoveEventListener(string type, ListenerDelegate<T> listener);
		void DispatchEvent(string type, T eventObject);
	}

	public delegate void ListenerDelegate<T>(string type, T eventObject);

	/// <summary>
	/// The outside codes are separate bits, so one point's codes combine with OR. For example,
	/// Left|Top is 5, and InSide is 0 when no bit is set. Two points whose codes AND to a non-zero
	/// value lie beyond the same edge.
	/// </summary>
	internal enum OutCode {
		InSide = 0,
		Left = 1,
		Right = 2,
		Top = 4,
		Bottom = 8,
	}

	internal enum TweenType {
		None = 0,
		Once = 1,
		Always = 2,
	}
}
