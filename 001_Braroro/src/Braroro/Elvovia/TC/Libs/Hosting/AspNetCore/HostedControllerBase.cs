using Microsoft.AspNetCore.Mvc;

namespace Braroro.Elvovia.TC.Libs.Hosting.AspNetCore
{
    /// <summary>
    /// The base of the controllers a service registers with the chassis.
    /// </summary>
    public abstract class HostedControllerBase : ControllerBase
    {
    }
}
