/// <summary>
/// Names seven easing kinds, from Step through Quintic, in declared order.
/// </summary>
public enum EasingType { Step, Linear, Sine, Quadratic, Cubic, Quartic, Quintic }
