/*
 * Declares an empty public class with no members or behaviour.
 */
using UnityEngine;
namespace AssemblyCSharpEditor
{
	public class EmptyClass {

	}

}
