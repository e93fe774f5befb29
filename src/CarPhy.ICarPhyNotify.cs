namespace CarPhy
{
	public interface ICarPhyNotify
	{
	}
}
