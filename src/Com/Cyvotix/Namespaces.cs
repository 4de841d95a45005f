/*
 * Namespaces the scripts import that hold no types now.
 */
namespace Com.Cyvotix.Framework.Helpers
{
}

namespace Com.Cyvotix.FlipTheBoard.Core.Config
{
}

namespace Com.Cyvotix.FlipTheBoard.GameManagmentInterfaces
{
}
