/// <summary>
/// Holds one store item's id, pay code, name and price, all as strings.
/// </summary>
public class Product {
	public string id;
	public string payCode;
	public string name;
	public string price;

	public Product(string id,string payCode,string name,string price)
	{
		this.id=id;
		this.payCode=payCode;
		this.name=name;
		this.price=price;
	}
}
