/*
 * Holds one shared ICommandManager that callers can replace through the property or the public
 * field; until one is assigned, reading the property creates a private manager whose add and
 * remove methods ignore the handler they are given.
 */
using System;

namespace Pseudogenerator.Common.ViewModels.Core
{
    public static class CommandManagerHelper
    {
        public static ICommandManager customCommandManager;

        public static ICommandManager CustomCommandManager
        {
            get
            {
                if (customCommandManager == null)
                {
                    customCommandManager = new FakeCommandManager();
                }

                return customCommandManager;
            }
            set
            {
                // Assigning null makes the next read create a new do-nothing manager.
                customCommandManager = value;
            }
        }

        private class FakeCommandManager : ICommandManager
        {
            public void AddRequerySuggested(EventHandler value)
            {

            }

            public void RemoveRequerySuggested(EventHandler value)
            {

            }
        }
    }
}
