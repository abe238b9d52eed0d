/*
 * Contract that activates a view identified by its Type.
 */
using System;

namespace EasyDirectpH_Panel.Services
{
    public interface IViewActivatorService
    {
        void Activate(Type view);
    }
}
