/*
 * Declares an empty helper class with no members or behavior yet.
 */
using System.Text.Json;

namespace IXTEREN.Consig.Helpers;

public class EsteiraConsignadoHelper
{
}
