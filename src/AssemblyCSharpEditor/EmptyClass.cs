using UnityEngine;
using UnityEditor;
namespace AssemblyCSharpEditor
{
	/// <summary>
	/// Holds no members or behavior.
	/// </summary>
	public class EmptyClass {

	}

}
