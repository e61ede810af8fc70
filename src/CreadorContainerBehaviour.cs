using UnityEngine;


/// <summary>
/// Holds the character currently placed in this slot.
/// </summary>
public class CreadorContainerBehaviour : MonoBehaviour
{

	public CreadorBehaviour creador;
	
	public CreadorBehaviour Creador
	{
		get {
			return this.creador;
		}
		set {
			this.creador = value;
		}
	}
}
