/*
 * Turns mouse input into swipes. While the left button is held and the panel is unlocked, each
 * frame turns the cursor into a world point and passes it to the point connector and the line
 * drawer. A swipe ends on button release, on Lock, or when a connect event fires, and each ending
 * clears both the drawn line and the connection. The panel listens for the connector's failure and
 * for completion from the block validator and the shape panel's validator, then turns these into
 * effects and its own SignFinished, BlockFinished and SwipeBreak events. Start creates the points
 * before it asks for the first shape.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(IPointCreator), typeof(IDynamicPointConnector), typeof(IDynamicLineDrawing))]
public class ActionPanel : MonoBehaviour
{
    public ShapePanel ShapePanel;

    [SerializeField] ParticleSystem effectOnSighFinished;

    private ShakeWorld _shakeWorldEffect;

    private ActionBlock _actionBlock;

    private IDynamicLineDrawing _dynamicLineDrawing;

    public event EventHandler<EventArgs> SignFinished;
    public event EventHandler<EventArgs> BlockFinished;
    public event EventHandler<EventArgs> SwipeBreak;

    public IPointCreator PointCreator { get; private set; }
    public IDynamicPointConnector DynamicPointConnector { get; private set; }
    public bool IsSwiping { get; private set; }
    public bool IsLocked { get; private set; }
    public bool IsChargeLocked { get; private set; }

    /// <summary>
    /// Locking also ends any swipe in progress, so a half-drawn connection is cleared at once.
    /// </summary>
    public void Lock(bool isChargeLock = true)
    {
        IsLocked = true;
        IsChargeLocked = isChargeLock;
        SwipeReleased();
    }

    public void Unlock()
    {
        IsLocked = false;
        IsChargeLocked = false;
    }

    public void LockPanel()
    {
        Lock();
        ShapePanel.LockPanel();
    }

    public void UnlockPanel()
    {
        Unlock();
        ShapePanel.CreateShape(false);
        ShapePanel.UnlockPanel();
    }

    /// <summary>
    /// Adds one point to both the shape panel and the point grid, then rebuilds both.
    /// </summary>
    public void IncreasePointCount()
    {
        ShapePanel.IncreasePointsCount();
        ShapePanel.CreateShape(false);
        PointCreator.PointsCount++;
        PointCreator.CreatePoints();
    }

    protected void OnSignFinished()
    {
        SignFinished?.Invoke(this, EventArgs.Empty);
    }

    protected void OnBlockFinished()
    {
        BlockFinished?.Invoke(this, EventArgs.Empty);
    }

    protected void OnSwipeBreak()
    {
        SwipeBreak?.Invoke(this, EventArgs.Empty);
    }

    private void Awake()
    {
        PointCreator = GetComponent<IPointCreator>();
        DynamicPointConnector = GetComponent<IDynamicPointConnector>();
        _dynamicLineDrawing = GetComponent<IDynamicLineDrawing>();
        _actionBlock = GetComponent<ActionBlock>();
        ShapePanel = FindObjectOfType<ShapePanel>();

        _shakeWorldEffect = FindObjectOfType<ShakeWorld>();
    }

    private void Start()
    {
        PointCreator.CreatePoints();

        DynamicPointConnector.ConnectFailed += PointConnectorBreakSwipe;
        _actionBlock.Validator.ConnectComplete += ValidatorBlockFinished;
        ShapePanel.Validator.ConnectComplete += ValidatorShapeFinished;

        ShapePanel.CreateShape(false);

    }

    private void Update()
    {
        // Input is also ignored while the game is paused with a timeScale of 0.
        if (IsLocked || Time.timeScale == 0)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            SwipeStarted();
        }

        if (Input.GetMouseButtonUp(0))
        {
            SwipeReleased();
        }

        if (IsSwiping)
        {
            // A z of 10 sets the distance from the camera used for the screen-to-world conversion,
            // and the result is reduced to 2D.
            Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
            Vector2 mouseWorldPoint = Camera.main.ScreenToWorldPoint(mousePos);
            DynamicPointConnector.TryConnect(mouseWorldPoint);

            _dynamicLineDrawing.Draw(mouseWorldPoint);

        }
    }

    private void SwipeStarted()
    {
        IsSwiping = true;
    }

    private void SwipeReleased()
    {
        IsSwiping = false;
        Clear();
    }

    private void ValidatorBlockFinished(object sender, EventArgs e)
    {
        SwipeReleased();
        effectOnSighFinished.Play();
        OnBlockFinished();
    }

    private void PointConnectorBreakSwipe(object sender, EventArgs e)
    {
        SwipeReleased();
        _shakeWorldEffect.Shake();
        OnSwipeBreak();
    }

    /// <summary>
    /// After clearing the swipe and raising SignFinished, this asks the shape panel for a new shape
    /// with true, while startup and UnlockPanel pass false.
    /// </summary>
    private void ValidatorShapeFinished(object sender, EventArgs e)
    {
        SwipeReleased();
        effectOnSighFinished.Play();
        OnSignFinished();
        ShapePanel.CreateShape(true);
    }

    private void Clear()
    {
        _dynamicLineDrawing.Clear();
        DynamicPointConnector.Clear();
    }


}
