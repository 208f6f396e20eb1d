/*
 * Drives one shape panel by coordinating the point creator, point connector and line drawer found
 * on the same object. Start builds the points. CreateShape then connects them at random, records
 * how many connections resulted and draws the lines, after which it may play an animation or lock
 * the panel. Locking and unlocking set IsLocked and mirror it into the animation flag.
 */
using UnityEngine;

[RequireComponent(typeof(IPointCreator), typeof(IStaticPointConnector), typeof(IStaticLineDrawing))]
public class ShapePanel : MonoBehaviour {
    [SerializeField]
    private AnimationTrigger _animationTrigger;
    [SerializeField]
    private AnimationFlag _animationFlag;

    private Animator _animator;

    private IPointCreator _pointCreator;
    private IStaticPointConnector _pointConnector;
    private IStaticLineDrawing _lineDrawing;
    private IConnectValidator _connectValidator;

    public IConnectValidator Validator { get; private set; }
    public int ConnectionsCount { get; private set; }
    public bool IsLocked { get; private set; }
    public Point[] Points => this._pointCreator.Points;
    public bool IsLooped => this._pointConnector.IsLooped;

    /// <summary>
    /// Awake assigns _animator before the first OnEnable, so the idle state also plays on the first
    /// enable when a parent Animator exists.
    /// </summary>
    public void OnEnable() {
        if (this._animator != null) {
            this._animator.Play("CircleForShapeIdle");
        }
    }

    public void LockPanel() {
        this.IsLocked = true;
        this._animationFlag.SetFlag(true);
    }

    public void UnlockPanel() {
        this.IsLocked = false;
        this._animationFlag.SetFlag(false);
    }

    /// <summary>
    /// The animator, when there is one, is paused and the rotation reset so the new points are laid
    /// out under an unrotated parent. The animator is enabled again afterwards.
    /// </summary>
    public void IncreasePointsCount() {
        if (this._animator != null) {
            this._animator.enabled = false;
            this._animator.transform.rotation = Quaternion.identity;
        }

        // Incremented first, because CreatePoints reads PointsCount to size the new set.
        this._pointCreator.PointsCount++;
        this._pointCreator.CreatePoints();

        if (this._animator != null) {
            this._animator.enabled = true;
        }
    }

    public void CreateShape(bool withAnimation = true) {
        this._pointConnector.ConnectPointsRandomly();
        this.ConnectionsCount = this._pointCreator.GetConnectionsCount();
        this._lineDrawing.Draw();
        if (!withAnimation) {
            return;
        }

        // If any Enemy-tagged object with BossFakeHP has CurrentFakeLife at or below 0, the panel
        // locks and the trigger is skipped. Objects without BossFakeHP are ignored.
        var bosses = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (var boss in bosses)
        {
            var bossHP = boss.GetComponent<BossFakeHP>();
            if (bossHP != null && bossHP.CurrentFakeLife <= 0)
            {
                this.IsLocked = true;
                this._animationFlag.SetFlag(true);
                return;
            }
        }

        this._animationTrigger?.TriggerAnimation();
    }

    private void Awake() {
        // Searches this object and its parents. The result is null when none has an Animator,
        // which the other methods check.
        this._animator = this.GetComponentInParent<Animator>();

        this._pointCreator = this.GetComponent<IPointCreator>();
        this._pointConnector = this.GetComponent<IStaticPointConnector>();
        this._lineDrawing = this.GetComponent<IStaticLineDrawing>();
        this.Validator = this.GetComponent<IConnectValidator>();
    }

    private void Start() => this._pointCreator.CreatePoints();
}
