// Stand-in for the virtual-controls library's base classes (joystick, button, d-pad), compiled into the
// game's assembly beside src/VCTouchWrapper.cs, as the engine compiles a plug-in's scripts: each frame the
// base reads the touches, wraps them in VCTouchWrapper, asks Colliding, then lets the subclass move,
// show or press its parts.
using System.Collections.Generic;
using UnityEngine;

public static class VCUtils
{
    public static void DestroyWithError(GameObject go, string message)
    {
        Debug.LogError(message);
        Object.Destroy(go);
    }

    /// <summary>Whether a screen point falls in the collider's box, seen through the camera.</summary>
    internal static bool Contains(BoxCollider box, Camera camera, Vector2 point)
    {
        Vector3 half = new Vector3(box.size.x / 2, box.size.y / 2, 0);
        Vector3 min = camera.WorldToScreenPoint(box.transform.position - half);
        Vector3 max = camera.WorldToScreenPoint(box.transform.position + half);
        return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
    }

    internal static IEnumerable<VCTouchWrapper> Touches()
    {
        foreach (Touch t in Input.touches) yield return new VCTouchWrapper(t);
    }
}

public abstract class VCAnalogJoystickBase : MonoBehaviour
{
    public GameObject movingPart;
    public GameObject basePart;
    public GameObject colliderObject;
    public Camera colliderCamera;
    public bool measureDeltaRelativeToCenter = true;
    public bool positionAtTouchLocation;
    public bool hideMovingPart;
    /// <summary>Screen pixels of finger travel for a full axis.</summary>
    public float rangeX = 50, rangeY = 50;

    protected BoxCollider _collider;
    protected Camera _colliderCamera;
    protected Vector3 _touchOrigin, _touchOriginScreen, _movingPartOrigin;
    protected bool _visible = true, _movingPartVisible = true;
    protected List<Behaviour> _visibleBehaviourComponents;
    private VCTouchWrapper _touch;
    private bool _ready;

    public float AxisX { get; private set; }
    public float AxisY { get; private set; }

    protected virtual bool Init()
    {
        _collider = (colliderObject != null ? colliderObject : gameObject).GetComponent<BoxCollider>();
        _colliderCamera = colliderCamera != null ? colliderCamera : Camera.main;
        return movingPart != null && basePart != null && _colliderCamera != null;
    }

    protected abstract void InitOriginValues();
    protected abstract bool Colliding(VCTouchWrapper tw);
    protected abstract void ProcessTouch(VCTouchWrapper tw);
    protected abstract void SetVisible(bool visible, bool forceUpdate);
    protected abstract void SetPosition(GameObject go, Vector3 vec);

    protected bool AABBContains(Vector2 pos) { return VCUtils.Contains(_collider, _colliderCamera, pos); }

    /// <summary>The axes follow the finger from the touch origin, clamped to -1..1.</summary>
    protected virtual void UpdateDelta()
    {
        AxisX = Mathf.Clamp((_touch.position.x - _touchOriginScreen.x) / rangeX, -1, 1);
        AxisY = Mathf.Clamp((_touch.position.y - _touchOriginScreen.y) / rangeY, -1, 1);
    }

    protected virtual void Update()
    {
        if (!_ready)
        {
            if (!Init()) return;
            _ready = true;
            InitOriginValues();
            SetVisible(true, true);
        }
        VCTouchWrapper current = null;
        foreach (VCTouchWrapper tw in VCUtils.Touches())
            if (tw.Active && (_touch != null || (tw.phase == TouchPhase.Began && Colliding(tw)))) current = tw;
        if (current != null && _touch == null) ProcessTouch(current);
        _touch = current;
        if (_touch == null)
        {
            AxisX = AxisY = 0;
            SetPosition(movingPart, _movingPartOrigin);
            return;
        }
        UpdateDelta();
        Vector3 travel = _colliderCamera.ScreenToWorldPoint(new Vector3(_touchOriginScreen.x + AxisX * rangeX, _touchOriginScreen.y + AxisY * rangeY, 0))
            - _colliderCamera.ScreenToWorldPoint(_touchOriginScreen);
        SetPosition(movingPart, _movingPartOrigin + travel);
    }
}

public abstract class VCButtonWithBehaviours : MonoBehaviour
{
    public GameObject upStateObject;
    public GameObject pressedStateObject;
    public GameObject colliderObject;
    public Camera colliderCamera;

    protected Behaviour _upBehaviour;
    protected Behaviour _pressedBehavior;
    private BoxCollider _collider;
    private Camera _camera;
    private bool _ready;

    public bool Pressed { get; private set; }

    protected virtual bool Init()
    {
        _collider = (colliderObject != null ? colliderObject : gameObject).GetComponent<BoxCollider>();
        _camera = colliderCamera != null ? colliderCamera : Camera.main;
        InitBehaviours();
        return _collider != null && _camera != null;
    }

    protected abstract void InitBehaviours();
    protected abstract void ShowPressedState(bool pressed);
    protected abstract bool Colliding(VCTouchWrapper tw);

    protected bool AABBContains(Vector2 pos) { return VCUtils.Contains(_collider, _camera, pos); }

    protected virtual void Update()
    {
        if (!_ready)
        {
            if (!Init()) return;
            _ready = true;
            ShowPressedState(false);
        }
        bool pressed = false;
        foreach (VCTouchWrapper tw in VCUtils.Touches())
            if (tw.Active && Colliding(tw)) pressed = true;
        if (pressed != Pressed) ShowPressedState(pressed);
        Pressed = pressed;
    }
}

/// <summary>A four-way pad: a touch on its box presses the direction it lies in from the centre.</summary>
public class VCDPadBase : MonoBehaviour
{
    private static readonly Dictionary<string, VCDPadBase> instances = new Dictionary<string, VCDPadBase>();
    public string vcName = "dpad";
    public Camera colliderCamera;

    public bool Left { get; private set; }
    public bool Right { get; private set; }
    public bool Up { get; private set; }
    public bool Down { get; private set; }

    public static VCDPadBase GetInstance(string vcName)
    {
        return instances.TryGetValue(vcName, out VCDPadBase pad) && pad ? pad : null;
    }

    private void Awake() { instances[vcName] = this; }

    private void Update()
    {
        Left = Right = Up = Down = false;
        Camera camera = colliderCamera != null ? colliderCamera : Camera.main;
        foreach (VCTouchWrapper tw in VCUtils.Touches())
        {
            if (!tw.Active || !VCUtils.Contains(GetComponent<BoxCollider>(), camera, tw.position)) continue;
            Vector3 centre = camera.WorldToScreenPoint(transform.position);
            float dx = tw.position.x - centre.x, dy = tw.position.y - centre.y;
            if (Mathf.Abs(dx) > Mathf.Abs(dy)) { Left = dx < 0; Right = dx > 0; }
            else { Down = dy < 0; Up = dy > 0; }
        }
    }
}
