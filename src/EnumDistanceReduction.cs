/// <summary>
/// Kind of reduction applied to distances
/// </summary>
public enum EnumDistanceReduction
{
    /// <summary>
    /// no reduction
    /// </summary>
    noReduction = 0,
    /// <summary>
    /// reduction to sea level
    /// </summary>
    sealevelReduction = 1,
    /// <summary>
    /// correction for the projection
    /// </summary>
    projectionCorrection = 2
}
