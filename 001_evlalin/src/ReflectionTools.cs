/*
 * Reflection helpers that create, clone and call objects, and set or read properties by name. New,
 * Invoke and the two static-invoke methods all use GetTypes to pick the member whose parameter
 * types match the runtime types of the arguments. Before invoking, they handle void methods and
 * reject return types that cannot be assigned to the requested result type. SetPropertyParsed
 * converts a string to the property's type through a chain of parser callbacks and then writes the
 * value through SetProperty.
 */
using System.Data;
using System.Globalization;
using System.Reflection;

namespace evlalin
{
    public static class ReflectionTools
    {
        /// <summary>
        /// Creates a new instance of the runtime type through its public parameterless constructor
        /// and copies each property value across. Reference-typed values end up shared by the
        /// original and the clone. A null input yields null, and a type without a parameterless
        /// constructor throws ArgumentException.
        /// </summary>
        public static T ShallowClone<T>(this T obj) where T : class
        {
            if (obj == null) return null;

            var objType = obj.GetType();
            var constructorInfo = objType.GetConstructor(System.Type.EmptyTypes);

            if (constructorInfo == null)
                throw new System.ArgumentException($"no such default constructor for class `{objType.Name}'");

            // invoke default constructor on type T of class
            T cloned = (T)constructorInfo.Invoke(new object[] { });

            // GetProperties without flags returns only public properties, so fields and non-public
            // properties keep whatever the constructor gave them.
            var properties = objType.GetProperties();
            foreach (var propertyInfo in properties)
            {
                // copy value of original object in cloned object's corresponding property
                propertyInfo.SetValue(cloned, propertyInfo.GetValue(obj));
            }

            return cloned;
        }

        /// <summary>
        /// Finds the public constructor of T whose parameter types match the runtime types of the
        /// arguments, so New&lt;Foo&gt;(1, "a") looks up Foo(int, string). With no arguments it
        /// picks the parameterless constructor.
        /// </summary>
        public static T New<T>(params object[] arguments)
        {
            var types = GetTypes(arguments);

            // if arguments is empty, types is empty as well
            var type = typeof(T);

            var constructorInfo = type.GetConstructor(types);

            if (constructorInfo == null)
                throw new System.ArgumentException($"no such constructor for class `{type.Name}' taking specified arguments");

            return (T)constructorInfo.Invoke(arguments);
        }

        /// <summary>
        /// Type.GetType is called without throwOnError, so an unresolved type name yields null. The
        /// resolver clears the requested version, so the assembly is loaded by name alone.
        /// </summary>
        public static System.Type FindTypeOrNull(string typeName)
        {
            return System.Type.GetType(typeName, assemblyName =>
                {
                    //strip out version information
                    assemblyName.Version = null;
                    return System.Reflection.Assembly.Load(assemblyName);
                }, null);
        }

        /// <summary>
        /// Looks up a public instance method on the object's runtime type, which makes members of a
        /// subtype of T reachable. Invoke&lt;Foo, int&gt;(foo, "Add", 2, 3) looks up Add(int, int).
        /// A void method is run and default(U) is returned. Otherwise assignability to U is checked
        /// before the call, so a mismatch throws ArgumentException without running the method.
        /// </summary>
        public static U Invoke<T, U>(T obj, string methodName, params object[] arguments)
        {
            // resolve real types; on which we depend
            var types = GetTypes(arguments);

            // get runtime type of object
            // care if user passes a definition of some sort; we want to cater to inherited members as well
            var type = obj.GetType();

            var methodInfo = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null/*default*/, types, null);

            if (methodInfo == null)
                throw new System.ArgumentException($"no such instance method `{methodName}' for object of class `{type.FullName}' which is accessable and takes the specified arguments");

            // clearly, we cannot cast void to something
            if (methodInfo.ReturnType == typeof(void))
            {
                methodInfo.Invoke(obj, arguments);

                return default(U);
            }

            // check if it will fit
            if (!typeof(U).IsAssignableFrom(methodInfo.ReturnType))
                throw new System.ArgumentException($"method `{methodName}' return value will not be assignable to `{typeof(U).FullName}'");

            return (U)methodInfo.Invoke(obj, arguments);
        }

        /// <summary>
        /// Follows the same lookup and return rules as Invoke, but for a public static method on
        /// the given type, which is invoked with a null target.
        /// </summary>
        public static T InvokeStaticGeneric<T>(System.Type type, string methodName, params object[] arguments)
        {
            // resolve real types; on which we depend
            var types = GetTypes(arguments);

            var methodInfo = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static, null/*default*/, types, null);

            if (methodInfo == null)
                throw new System.ArgumentException($"no such static method `{methodName}' for class `{type.FullName}' which is accessable and takes the specified arguments");

            // clearly, we cannot cast void to something
            if (methodInfo.ReturnType == typeof(void))
            {
                methodInfo.Invoke(null, arguments);

                return default(T);
            }

            // check if it will fit
            if (!typeof(T).IsAssignableFrom(methodInfo.ReturnType))
                throw new System.ArgumentException($"method `{methodName}' return value will not be assignmable to `{typeof(T).FullName}'");

            // "The object it will be invoked upon is actually irrelevant;" see documentation: https://msdn.microsoft.com/en-us/library/hh194384(v=vs.110).aspx
            return (T)methodInfo.Invoke(null, arguments);
        }

        /// <summary>
        /// Finds the static method by the runtime types of the arguments, then closes it over
        /// genericTypes. The return checks apply to the closed method, whose return type can depend
        /// on the supplied type arguments.
        /// </summary>
        public static T InvokeStatusGenericWithTypes<T>(System.Type type,
            string methodName, System.Type[] genericTypes, params object[] arguments)
        {
            // resolve real types; on which we depend
            var types = GetTypes(arguments);

            var methodInfo = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static, null/*default*/, types, null);

            if (methodInfo == null)
                throw new System.ArgumentException($"no such static method `{methodName}' for class `{type.FullName}' which is accessable and takes the specified arguments");

            var genericMethodInfo = methodInfo.MakeGenericMethod(genericTypes);

            // clearly, we cannot cast void to something
            if (genericMethodInfo.ReturnType == typeof(void))
            {
                genericMethodInfo.Invoke(null, arguments);

                return default(T);
            }

            // check if it will fit
            if (!typeof(T).IsAssignableFrom(genericMethodInfo.ReturnType))
                throw new System.ArgumentException($"method `{methodName}' return value will not be assignmable to `{typeof(T).FullName}'");

            // "The object it will be invoked upon is actually irrelevant;" see documentation: https://msdn.microsoft.com/en-us/library/hh194384(v=vs.110).aspx
            return (T)genericMethodInfo.Invoke(null, arguments);
        }

        /// <summary>
        /// Looks the property up on the compile-time type T rather than the runtime type, and does
        /// nothing if no public property of that name exists.
        /// </summary>
        public static void SetProperty<T, U>(T obj, string propertyName, U value)
        {
            typeof(T).GetProperty(propertyName)?.SetValue(obj, value, null);
        }

        /// <summary>
        /// Returns default(U) when the property is missing or holds null. Putting a boxed
        /// default(U) in place of null keeps the final cast from failing for value types: a missing
        /// int property yields 0.
        /// </summary>
        public static U GetProperty<T, U>(T obj, string propertyName)
        {
            object value = typeof(T).GetProperty(propertyName)?.GetValue(obj);

            if (value == null)
            {
                value = default(U);
            }

            return (U)value;
        }

        public static System.Type GetTypeOfProperty<T>(T obj, string propertyName)
        {
            return GetTypeOfProperty(typeof(T), propertyName);
        }

        public static System.Type GetTypeOfProperty(System.Type type, string propertyName)
        {
            return type.GetProperty(propertyName)?.PropertyType;
        }

        /// <summary>
        /// A parser returns true and sets obj when it converted the string to the requested type,
        /// or returns false so the next parser can try.
        /// </summary>
        public delegate bool StringRepresentationParser(
            string stringRepresentation, System.Type type, out object obj);

        public static readonly StringRepresentationParser DefaultStringRepresentationParser =
            _DefaultStringRepresentationParser;

        public static bool SetPropertyParsed<T>(T obj, string propertyName, string stringRepresentation)
        {
            return SetPropertyParsed(
                obj, 
                propertyName, 
                stringRepresentation,
                DefaultStringRepresentationParser
            );
        }    

        /// <summary>
        /// Tries each parser in order and stores the first successful result; it returns false when
        /// every parser declines or none is given. With an unknown property name the parsers
        /// receive a null type, which the default parser declines.
        /// </summary>
        public static bool SetPropertyParsed<T>(T obj, string propertyName,
            string stringRepresentation, params StringRepresentationParser[] parsingCallbacks)
        {
            object value;
            foreach (var parsingCallback in parsingCallbacks)
            {
                if (parsingCallback(stringRepresentation, GetTypeOfProperty(typeof(T), propertyName), out value))
                {
                    SetProperty(obj, propertyName, value);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches the exact type and returns false only for types it does not handle. Malformed
        /// input for a handled type throws from Parse, and that exception propagates out of
        /// SetPropertyParsed.
        /// </summary>
        private static bool _DefaultStringRepresentationParser(
            string stringRepresentation, System.Type type, out object obj)
        {
            if (type == typeof(string))
            {
                obj = stringRepresentation;
            }
            else if (type == typeof(byte))
            {
                // NumberStyles.Number with the invariant culture allows whitespace, a sign and ','
                // group separators in any culture, so "1,234" parses to 1234.
                obj = byte.Parse(stringRepresentation, NumberStyles.Number, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(sbyte))
            {
                obj = sbyte.Parse(stringRepresentation, NumberStyles.Number, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(short))
            {
                obj = short.Parse(stringRepresentation, NumberStyles.Number, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(ushort))
            {
                obj = ushort.Parse(stringRepresentation, NumberStyles.Number, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(int))
            {
                obj = int.Parse(stringRepresentation, NumberStyles.Number, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(uint))
            {
                obj = uint.Parse(stringRepresentation, NumberStyles.Number, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(long))
            {
                obj = long.Parse(stringRepresentation, NumberStyles.Number, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(ulong))
            {
                obj = ulong.Parse(stringRepresentation, NumberStyles.Number, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(bool))
            {
                // Accepts "True" or "false" in any letter case.
                obj = bool.Parse(stringRepresentation);
            }
            else if (type == typeof(float))
            {
                // Only the floating-point types also allow an exponent, so "1.5e3" yields 1500.
                obj = float.Parse(stringRepresentation, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(double))
            {
                obj = double.Parse(stringRepresentation, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture);
            }
            else if (type == typeof(char))
            {
                obj = char.Parse(stringRepresentation);
            }
            else if (type == typeof(decimal))
            {
                obj = decimal.Parse(stringRepresentation, NumberStyles.Number, CultureInfo.InvariantCulture);
            }
            else
            {
                obj = null;

                return false;
            }

            return true;
        }

        /// <summary>
        /// A null argument leaves a null entry, because its type cannot be known.
        /// </summary>
        private static System.Type[] GetTypes(object[] objects)
        {
            var types = new System.Type[objects.Length];

            for (int i = 0; i < objects.Length; i++)
            {
                types[i] = objects[i]?.GetType();
            }

            return types;
        }
    }
}
