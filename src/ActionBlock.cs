/*
 * Picks two different random points from the sibling point creator, marks them as block points,
 * draws a dashed helper line between them if one exists, and raises BlockOn. CancelBlocking undoes
 * this and raises BlockOff. IsBlocking guards both methods, so a repeated call does nothing, and
 * the chosen pair stays in FirstPoint and SecondPoint until it is cancelled. Awake must find the
 * point creator before SetupBlocking runs, and the helper line exists only after Start.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(IPointCreator), typeof(IDynamicPointConnector))]
public class ActionBlock : MonoBehaviour
{
    [SerializeField] HelpDashedLine _helpLinePrefab;

    private IPointCreator _pointCreator;
    private HelpDashedLine _helpLine;

    public event EventHandler<EventArgs> BlockOn;
    public event EventHandler<EventArgs> BlockOff;

    public Point FirstPoint { get; private set; }
    public Point SecondPoint { get; private set; }
    public bool IsBlocking { get; private set; }
    public IConnectValidator Validator { get; private set; }

    public void SetupBlocking()
    {
        if (IsBlocking)
        {
            return;
        }

        IsBlocking = true;

        // The loop picks both indices again until the two IDs differ, so it needs at least two
        // points with different IDs before it can exit.
        do
        {
            int pointsCount = _pointCreator.Points.Length;
            FirstPoint = _pointCreator.Points[UnityEngine.Random.Range(0, pointsCount)];
            SecondPoint = _pointCreator.Points[UnityEngine.Random.Range(0, pointsCount)];
        } while (FirstPoint.ID == SecondPoint.ID);


        FirstPoint.SetBlockPoint(true);
        SecondPoint.SetBlockPoint(true);

        if (_helpLine != null)
        {
            ShowHelpLine();
        }

        OnBlockOn();
    }

    public void CancelBlocking()
    {
        if (!IsBlocking)
        {
            return;
        }

        IsBlocking = false;

        FirstPoint.SetBlockPoint(false);
        SecondPoint.SetBlockPoint(false);

        if (_helpLine != null)
        {
            HideHelpLine();
        }

        OnBlockOff();
    }

    protected void OnBlockOn()
    {
        BlockOn?.Invoke(this, EventArgs.Empty);
    }

    protected void OnBlockOff()
    {
        BlockOff?.Invoke(this, EventArgs.Empty);
    }

    private void ShowHelpLine()
    {
        // Builds a three-point path of first point, midpoint and second point; for example, (0,0)
        // and (4,2) give a middle of (2,1).
        Vector2 middle = (FirstPoint.Position + SecondPoint.Position) / 2;
        _helpLine.ShowHelpLine(new Vector3[] { FirstPoint.Position, middle, SecondPoint.Position });
    }

    private void HideHelpLine()
    {
        _helpLine.HideHelpLine();
    }

    private void Awake()
    {
        _pointCreator = GetComponent<IPointCreator>();
        Validator = GetComponent<IConnectValidator>();
    }

    private void Start()
    {
        _helpLine = Instantiate(_helpLinePrefab, Vector2.zero, Quaternion.identity);
        _helpLine.transform.SetParent(transform);
    }
}
