namespace DaldaLor.Code.Entities
{
    /// <summary>
    /// Unit Edition Model
    /// </summary>
    internal class CustomerUnitEditionModel
    {
        /// <summary>
        /// Gets or sets of the unit is enterprise or not
        /// </summary>
        public bool IsEnterprise { get; set; }

    }
}
