namespace Visifire.Charts
{
    #region Public Enums

    /// <summary>
    /// Enum for designating the signs for values in a datapoint like XValue and YValue and ZValue
    /// </summary>
    public enum Signs
    {
        /// <summary>
        /// Sign is undefined.
        /// </summary>
        Undefined,

        /// <summary>
        /// Sign is Positive.
        /// </summary>
        Positive,
        
        /// <summary>
        /// Sign is Negative.
        /// </summary>
        Negative
    };

    /// <summary>
    /// Enum for designating the type of fills(Solid / Hollow) for chart elements
    /// </summary>
    public enum FillTypes
    {
        /// <summary>
        /// Set the fill to solid type e.g. Fill type of a bar
        /// </summary>
        Solid,

        /// <summary>
        /// Set the fill to hollow type e.g Fill type of a hollow bar
        /// </summary>
        Hollow
    };

    /// <summary>
    /// Enum for designating how a data series is drawn
    /// </summary>
    public enum RenderAs
    {
        /// <summary>
        /// Draw the series as a pie
        /// </summary>
        Pie
    };

    #endregion Public Enums
}
