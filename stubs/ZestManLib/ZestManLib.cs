// Stand-in for the host program's interface library: only the members that the plug-in calls.
namespace ZestManLib
{
	/// <summary>
	/// What the host reads of a plug-in before it calls Wykonaj.
	/// </summary>
	public interface IZestawienieWlasne
	{
		string Nazwa { get; }
		string Opis { get; }
		int Programy { get; }
		void Wykonaj(IZestawienieComDane pZestawienieComDane);
	}

	/// <summary>
	/// What the host hands in: its open ADO connection.
	/// </summary>
	public interface IZestawienieComDane
	{
		object Connection { get; }
	}
}
