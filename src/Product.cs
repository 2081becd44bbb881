/// <summary>
/// A store product, as CytarenSdk.GetProduct returns it.
/// </summary>
public class Product
{
}
