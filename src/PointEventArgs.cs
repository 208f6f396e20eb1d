/*
 * Carries the point a connector has just added to its chain.
 */
using System;

public class PointEventArgs : EventArgs
{
    public Point Point { get; set; }
}
