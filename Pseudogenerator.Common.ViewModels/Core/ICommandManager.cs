/*
 * Declares how commands subscribe to and unsubscribe from requery notifications.
 */
using System;

namespace Pseudogenerator.Common.ViewModels.Core {
    public interface ICommandManager {
        void AddRequerySuggested(EventHandler value);
        void RemoveRequerySuggested(EventHandler value);
    }

}
