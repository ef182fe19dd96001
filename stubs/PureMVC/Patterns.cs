// Working replacement of the PureMVC framework's patterns (Facade, Notification, Notifier, Mediator,
// Proxy, SimpleCommand). One facade routes each notification at once to the commands and mediators
// that are interested in it, in the order their interest was registered.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body = null, string type = null)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public string Name { get; private set; }
        public object Body { get; set; }
        public string Type { get; set; }

        public override string ToString()
        {
            return "Notification " + Name;
        }
    }

    public class Facade : IFacade
    {
        public Facade()
        {
            Notifier.Facade = this;
        }

        private readonly Dictionary<string, Type> m_commands = new Dictionary<string, Type>();
        private readonly Dictionary<string, IProxy> m_proxies = new Dictionary<string, IProxy>();
        private readonly Dictionary<string, IMediator> m_mediators = new Dictionary<string, IMediator>();
        // Observers of each notification, in registration order: a command name or a mediator.
        private readonly Dictionary<string, List<object>> m_observers = new Dictionary<string, List<object>>();

        private void AddObserver(string name, object observer)
        {
            List<object> list;
            if (!m_observers.TryGetValue(name, out list))
                m_observers[name] = list = new List<object>();
            list.Add(observer);
        }

        private void RemoveObserver(string name, object observer)
        {
            List<object> list;
            if (m_observers.TryGetValue(name, out list))
                list.Remove(observer);
        }

        public virtual void RegisterCommand(string notificationName, Type commandType)
        {
            if (!m_commands.ContainsKey(notificationName))
                AddObserver(notificationName, notificationName);
            m_commands[notificationName] = commandType;
        }

        public virtual void RemoveCommand(string notificationName)
        {
            if (m_commands.Remove(notificationName))
                RemoveObserver(notificationName, notificationName);
        }

        public virtual void RegisterProxy(IProxy proxy)
        {
            m_proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public virtual IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            return proxyName != null && m_proxies.TryGetValue(proxyName, out proxy) ? proxy : null;
        }

        public virtual void RegisterMediator(IMediator mediator)
        {
            if (m_mediators.ContainsKey(mediator.MediatorName))
                return;
            m_mediators[mediator.MediatorName] = mediator;
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
            {
                foreach (string name in interests)
                    AddObserver(name, mediator);
            }
            mediator.OnRegister();
        }

        public virtual IMediator RetrieveMediator(string mediatorName)
        {
            IMediator mediator;
            return mediatorName != null && m_mediators.TryGetValue(mediatorName, out mediator) ? mediator : null;
        }

        public virtual IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator = RetrieveMediator(mediatorName);
            if (mediator == null)
                return null;
            m_mediators.Remove(mediatorName);
            foreach (List<object> list in m_observers.Values)
                list.Remove(mediator);
            mediator.OnRemove();
            return mediator;
        }

        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            NotifyObservers(new Notification(notificationName, body, type));
        }

        public virtual void NotifyObservers(INotification notification)
        {
            List<object> list;
            if (notification.Name == null || !m_observers.TryGetValue(notification.Name, out list))
                return;
            foreach (object observer in list.ToArray())
            {
                IMediator mediator = observer as IMediator;
                if (mediator != null)
                {
                    if (m_mediators.ContainsValue(mediator))
                        mediator.HandleNotification(notification);
                    continue;
                }
                Type commandType;
                if (m_commands.TryGetValue((string)observer, out commandType))
                    ((ICommand)Activator.CreateInstance(commandType)).Execute(notification);
            }
        }
    }

    public class Notifier : INotifier
    {
        // The one facade of the program: the first Facade made registers itself here.
        public static IFacade Facade { get; set; }

        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            if (Facade != null)
                Facade.SendNotification(notificationName, body, type);
        }
    }

    public class Mediator : Notifier, IMediator
    {
        public const string NAME = "Mediator";

        public Mediator(string mediatorName = null, object viewComponent = null)
        {
            MediatorName = mediatorName ?? NAME;
            ViewComponent = viewComponent;
        }

        public string MediatorName { get; protected set; }
        public object ViewComponent { get; set; }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    public class Proxy : Notifier, IProxy
    {
        public const string NAME = "Proxy";

        public Proxy(string proxyName = null, object data = null)
        {
            ProxyName = proxyName ?? NAME;
            Data = data;
        }

        public string ProxyName { get; protected set; }
        public object Data { get; set; }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification)
        {
        }
    }
}
