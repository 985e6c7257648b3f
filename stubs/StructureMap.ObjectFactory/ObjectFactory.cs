// Stands in for StructureMap 2.x/3.x's static ObjectFactory and IInitializationExpression, which
// StructureMap 4 dropped: the registrations go into a StructureMap 4.7.1 Registry and a Container
// built from it does the work.
using System;
using System.Linq.Expressions;
using System.Reflection;
using StructureMap.Graph;
using StructureMap.Pipeline;

namespace StructureMap
{
    /// <summary>
    /// The registration expression handed to <see cref="ObjectFactory.Initialize"/>.
    /// </summary>
    public interface IInitializationExpression : IRegistry
    {
        void SelectConstructor<T>(Expression<Func<T>> expression) where T : class;
    }

    /// <summary>
    /// One process-wide container reached through static members.
    /// </summary>
    public static class ObjectFactory
    {
        private static IContainer container = new Container();

        /// <summary>
        /// Replaces the container with one built from the registrations made in <paramref name="action"/>.
        /// </summary>
        public static void Initialize(Action<IInitializationExpression> action)
        {
            var expression = new InitializationExpression();
            action(expression);
            container = new Container(expression);
        }

        public static T GetInstance<T>()
        {
            return container.GetInstance<T>();
        }

        public static void AssertConfigurationIsValid()
        {
            container.AssertConfigurationIsValid();
        }

        private class InitializationExpression : Registry, IInitializationExpression
        {
            /// <summary>
            /// Builds <typeparamref name="T"/> with the constructor that <paramref name="expression"/> calls.
            /// </summary>
            public void SelectConstructor<T>(Expression<Func<T>> expression) where T : class
            {
                Policies.ConstructorSelector(new ChosenConstructor(typeof(T), ((NewExpression)expression.Body).Constructor));
            }
        }

        private class ChosenConstructor : IConstructorSelector
        {
            private readonly Type type;
            private readonly ConstructorInfo constructor;

            public ChosenConstructor(Type type, ConstructorInfo constructor)
            {
                this.type = type;
                this.constructor = constructor;
            }

            public ConstructorInfo Find(Type pluggedType, DependencyCollection dependencies, PluginGraph graph)
            {
                return pluggedType == type ? constructor : null;
            }
        }
    }
}
