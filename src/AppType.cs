/// <summary>
/// Two app build types, with GooglePlay_iOsFree as 0 and Amazon_iOsFull as 1.
/// </summary>
public enum AppType
{
	GooglePlay_iOsFree,
	Amazon_iOsFull
}
