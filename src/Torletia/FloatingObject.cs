/*
 * Holds a transform together with a list of integer vertex indices.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Torletia {
    class FloatingObject {
		public Transform t;
		public List<int> vertices = new List<int>();
    }
}
