using SQLite;

/// <summary>
/// Purpose: Table row of a purchasable item: ids 1 to 6 are power-ups, 7 to 10 vehicles
/// </summary>
public class PurchaseDetails
{
    [PrimaryKey]
    public int Id { get; set; }
    public string PurchaseName { get; set; }
    public int Quantity { get; set; }
}
