using System.Collections.Generic;
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// <para>
    /// ClassUtilities - class used to retrieve, instantiate, load classes.
    /// </para>
    /// </summary>
    public class ClassUtilities
    {
        /// <summary>
        /// <para>
        /// createInstance - creates an instance of the given fully qualified class name.
        /// </para>
        /// </summary>
        /// 
        /// <param name="fullQualifiedClassName">the fully qualified class name for the instance to create.</param>
        /// <returns>the instance of the given class name or null if the class can't be found.</returns>
        public static object createInstance(string fullQualifiedClassName)
        {
            // Any failure here is logged at level 1 and becomes a null result, so callers must
            // check for null instead of catching.
            try
            {
                // Type.GetType returns null for a name it cannot resolve, which falls through to
                // the null return.
                Type type = Type.GetType(fullQualifiedClassName);
                if (type != null)
                {
                    // Only a constructor with one parameter of the type itself is looked up; a
                    // type without one yields null.
                    ConstructorInfo TyConstructor = type.GetConstructor(new Type[] { type });
                    if (TyConstructor != null)
                    {
                        return TyConstructor.Invoke(new object[] { null });
                    }
                }
            }
        catch (ClassNotFoundException e)
            {
            Debug.GetInstance().Log(1, "ClassNotFoundException: " + e.Message);
            }
        catch (NoSuchMethodException e)
            {
            Debug.GetInstance().Log(1, "NoSuchMethodException: " + e.Message);
            }
        catch (InstantiationException e)
            {
            Debug.GetInstance().Log(1, "InstantiationException: " + e.Message);
            }
        catch (IllegalAccessException e)
            {
            Debug.GetInstance().Log(1, "IllegalAccessException: " + e.Message);
            }
        catch (InvocationTargetException e)
            {
            Debug.GetInstance().Log(1, "InvocationTargetException: " + e.Message);
            }
            return null;
        }

        /// <summary>
        /// <para>
        /// createInstance - creates an instance of the given type.
        /// </para>
        /// </summary>
        ///
        /// <param name="clazz">type of the instance to create.</param>
        /// <typeparam name="T">the type.</typeparam>
        /// <returns>the instance of the given type or null if the type can't be found.</returns>
        public static object createInstance<T>(Type clazz)
        {
            // A null type returns null without logging anything.
            if (clazz != null)
            {
                try
                {
                    ConstructorInfo TyConstructor = clazz.GetConstructor(new Type[] { clazz });
                    if (TyConstructor != null)
                    {
                        return TyConstructor.Invoke(new object[] { null });
                    }
                }
            catch (NoSuchMethodException e)
                {
                Debug.GetInstance().Log(1, "NoSuchMethodException: " + e.Message);
                }
            catch (InstantiationException e)
                {
                Debug.GetInstance().Log(1, "InstantiationException: " + e.Message);
                }
            catch (IllegalAccessException e)
                {
                Debug.GetInstance().Log(1, "IllegalAccessException: " + e.Message);
                }
            catch (InvocationTargetException e)
                {
                Debug.GetInstance().Log(1, "InvocationTargetException: " + e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// <para>
        /// createInstance - creates an instance of the given type.
        /// </para>
        /// </summary>
        ///
        /// <param name="clazz">type of the instance to create.</param>
        /// <param name="signatur">the signature of instancetype.</param>
        /// <param name="params">args the arguments.</param>
        /// <typeparam name="T">the type.</typeparam>
        /// <returns>the instance of the given type or null if the type can't be found.</returns>
        public static object createInstance<T>(Type clazz, Type[] signatur, object[] @params)
        {
            try
            {
                // The constructor must match the parameter types in signatur exactly; no match
                // gives null.
                ConstructorInfo TyConstructor = clazz.GetConstructor(signatur);
                if (TyConstructor != null)
                {
                    return TyConstructor.Invoke(@params);
                }
            }
        catch (NoSuchMethodException e)
            {
            Debug.GetInstance().LogWarning(1, "NoSuchMethodException: Fehler beim erzeugen des Objekts (Klasse: " + clazz.Name + "): via Reflection. ExceptionInfo: " + e.Message);
            }
        catch (InstantiationException e)
            {
            Debug.GetInstance().LogWarning(1, "InstantiationException: Fehler beim erzeugen des Objekts (Klasse: " + clazz.Name + "): via Reflection. ExceptionInfo: " + e.Message);
            }
        catch (IllegalAccessException e)
            {
            Debug.GetInstance().LogWarning(1, "IllegalAccessException: Fehler beim erzeugen des Objekts (Klasse: " + clazz.Name + "): via Reflection. ExceptionInfo: " + e.Message);
            }
        catch (InvocationTargetException e)
            {
            // The full exception text is logged only when the message is not null; otherwise
            // nothing is logged.
            var Msg = e.Message;
                if (Msg != null)
                {
                    Msg = e.ToString();
                    Debug.GetInstance().LogWarning(1, "InvocationTargetException: Fehler beim erzeugen des Objekts (Klasse: " + clazz.Name + "): via Reflection. ExceptionInfo: " + Msg);
                }
            }
            return null;
        }

        /// <summary>
        /// <para>
        /// createInstance - creates an instance of the given type.
        /// </para>
        /// </summary>
        ///
        /// <param name="fullQualifiedClassName">the classname of the instance to create.</param>
        /// <param name="signatur">the signature of instancetype.</param>
        /// <param name="param">args the arguments.</param>
        /// <returns>the instance of the given type or null if the type can't be found.</returns>
        public static object createInstance(string fullQualifiedClassName, Type[] signatur, object[] param)
        {
            try
            {
                // An unresolved name makes the next line throw, and the empty catch turns that
                // into null with no log entry.
                Type ClassType = Type.GetType(fullQualifiedClassName);
                var Constructor = ClassType.GetConstructor(signatur);
                if (Constructor != null)
                {
                    return Constructor.Invoke(param);
                }
            }
        catch (Exception)
            {
            }

            return null;
        }

        /// <returns>an array of classes found in the package with the name <code>packageName</code> or <code>
        /// null</code> if the package can't be found</returns>
        public static Type[] allClassesFromPackage(string fullQualifiedPackageName,
                       bool recursive, string jarPath)
        {
            FileInfo file;
            List<Type> classList = new List<Type>();
            string searchPattern;
            bool isPackageEmpty;
            Type packageType;
            try
            {
                file = new FileInfo(jarPath);
            }
        catch (System.IO.IOException e)
            {
            Debug.GetInstance().Log(1, "IOException " + e.Message);

                return null;
            }
            searchPattern = null;
            isPackageEmpty = string.IsNullOrEmpty(fullQualifiedPackageName);
            // The four branches cover every combination of empty package and recursion, so exactly
            // one pattern is set. For example, package "a.b" without recursion gives
            // "^a.b[.]\w+[.](class|impl)".
            if (isPackageEmpty & !recursive)
            {
                searchPattern = "^\\w+[.](class|impl)";
            }
            if (!isPackageEmpty & !recursive)
            {
                searchPattern = "^" + fullQualifiedPackageName + "[.]\\w+[.](class|impl)";
            }
            if (!isPackageEmpty & recursive)
            {
                searchPattern = "^" + fullQualifiedPackageName + ".*[.]\\w+[.](class|impl)";
            }
            if (isPackageEmpty & recursive)
            {
                searchPattern = "^.*[.]\\w+[.](class|impl)";
            }

            packageType = Type.GetType(fullQualifiedPackageName);

            // Each line of the file at jarPath is taken as one entry name, with slashes turned
            // into dots.
            string[] readText = System.IO.File.ReadAllLines(jarPath);
            foreach (string s in readText)
            {
                string jarEntryName = s.Replace("/", ".");
                // This is the index of the last dot, and the part before it is the type name:
                // "a.b.C.class" gives "a.b.C".
                var className = jarEntryName.LastIndexOf('.');
                // Entries are matched against the pattern as a regular expression.
                if (Regex.IsMatch(jarEntryName, searchPattern))
                {
                    try
                    {
                        // GetType with false returns null for unresolved names, so the list can
                        // hold null entries.
                        classList.Add(Type.GetType(jarEntryName.Substring(0, className), false));
                    }
                    catch (ClassNotFoundException e)
                    {
                        Debug.GetInstance().Log(1, "ClassNotFoundException " + e.Message);

                        return null;
                    }
                }
                else if (isPackageEmpty & recursive)
                {
                    if (Regex.IsMatch(jarEntryName, "^\\w+[.](class|impl)"))
                    {
                        try
                        {
                            classList.Add(Type.GetType(jarEntryName.Substring(0, className), false));
                        }
                        catch (ClassNotFoundException e)
                        {
                            Debug.GetInstance().Log(1, "ClassNotFoundException" + e.Message);

                            return null;
                        }
                    }
                }
            }
            return classList.ToArray();
        }

        /// <summary>
        /// <para>
        /// implementsInterface - checks if the given interface is implemented by the class name.
        /// </para>
        /// </summary>
        /// 
        /// <param name="className">the class to check.</param>
        /// <param name="interfaceClassName">the interface name to search for.</param>
        /// <returns>true if the interface is implemented/contained, false otherwise.</returns>
        public static bool implementsInterface(Type className, Type interfaceClassName)
        {
            // The recursion ends on a null type, which is reached after walking past the root of
            // the base type chain.
            if (className == null)
            {
                return false;
            }
            Type[] interfaces = className.GetInterfaces();

            for (int i = 0; i < interfaces.Length; i++)
            {
                if (interfaces[i] == interfaceClassName)
                {
                    return true;
                }
            }
            // An interface not found on this type is searched for on its base type.
            return implementsInterface(className.BaseType, interfaceClassName);
        }

        /// <summary>
        /// <para>
        /// getFirstFieldNameFromValue - returns the name of the first field with a given value.
        /// </para>
        /// </summary>
        /// 
        /// <param name="className">the className of the object.</param>
        /// <param name="intValue">the int value of the field to retrieve.</param>
        /// <returns>the field name of the field with the given int value, if the field wasn't found null.</returns>
        public static string getFirstFieldNameFromValue(Type className, int intValue)
        {
            // Only fields declared on this type are included, static and instance, public and
            // non-public; inherited fields are left out.
            FieldInfo[] fields = className.GetFields(BindingFlags.DeclaredOnly |
                BindingFlags.Instance |
                BindingFlags.Static |
                BindingFlags.Public |
                BindingFlags.NonPublic);
            for (int i = 0; i < fields.Length; i++)
            {
                try
                {
                    var fieldType = fields[i].GetType();
                    if (fieldType.Name.ToUpper().Equals("INT"))
                    {
                        var field = fields[i];
                        var memberType = field.GetType();
                        MethodInfo[] classMethods = memberType.GetMethods();
                        foreach (var methodInfo in classMethods)
                        {
                            if (methodInfo.IsPublic)
                            {
                            }
                        }
                    }
                }
                catch (IllegalArgumentException e)
                {
                    Debug.GetInstance().LogWarning(1, "IllegalArgumentException" + e.Message);
                }
                catch (IllegalAccessException e)
                {
                    Debug.GetInstance().LogWarning(1, "IllegalAccessException" + e.Message);
                }
            }
            // No path inside the loop returns, so the result is always null.
            return null;
        }

        /// <summary>
        /// <para>
        /// getStrToIntMap - returns a dictionary for a given class if the objects are integer.
        /// </para>
        /// </summary>
        /// 
        /// <param name="className">the className to get the values from.</param>
        /// <returns>the dictionary containing the key/value pairs or null if the class wasn't found.</returns>
        public static Dictionary<string, object> getStrToIntMap(string className)
        {
            // This stays null when the class name cannot be resolved, so callers get null rather
            // than an empty dictionary.
            Dictionary<string, object> hashMap = null;
            Type cls = null;
            try
            {
                cls = Type.GetType(className);
                if (cls != null)
                {
                    FieldInfo[] classFields = cls.GetFields(BindingFlags.DeclaredOnly |
                        BindingFlags.Instance |
                        BindingFlags.Static |
                        BindingFlags.Public |
                        BindingFlags.NonPublic);
                    // Dictionary.Add throws on a duplicate key; field names within one type are
                    // unique.
                    hashMap = new Dictionary<string, object>();
                    for (int i = 0; i < classFields.Length; i++)
                    {
                        FieldInfo field = classFields[i];
                        Type typ = field.FieldType;
                        try
                        {
                            if (typ.Name.ToUpper().Equals("INT"))
                            {
                                hashMap.Add(field.Name, field.GetValue((object)typ));
                            }
                            else if (typ == typeof(int) && field.IsStatic)
                            {
                                hashMap.Add(field.Name, field.GetValue((object)cls));
                            }
                        }
                        catch (IllegalArgumentException e)
                        {
                            Debug.GetInstance().Log(1, "IllegalArgumentException: " + e.Message);
                        }
                        catch (IllegalAccessException e)
                        {
                            Debug.GetInstance().Log(1, "IllegalAccessException: " + e.Message);
                        }
                    }
                }
            }
        catch (ClassNotFoundException)
            {
            Debug.GetInstance().Log(1, "Class (" + className + ") not found");
            }
            return hashMap;
        }

        /// <summary>
        /// <para>
        /// getStrToInt - returns the value for a given fieldname in a class of type object.
        /// </para>
        /// </summary>
        /// 
        /// <param name="className">the className of the object.</param>
        /// <param name="fieldName">the fieldName of the object.</param>
        /// <returns>the value of the object.</returns>
        public static int getStrToInt(string className, string fieldName)
        {
            int value;
            try
            {
                Type cls = Type.GetType(className);
                // An unresolved class gives 0, so callers cannot tell that apart from a field that
                // holds 0.
                value = cls != null ? getStrToInt(cls, fieldName) : 0;
            }
        catch (ClassNotFoundException)
            {
            Debug.GetInstance().Log(1, "Class not found in " + className);
            value = 0;
            }
            return value;

        }

        /// <summary>
        /// <para>
        /// getStrToInt - returns the value for a given fieldname in a class of type cls.
        /// </para>
        /// </summary>
        /// 
        /// <param name="cls">the class of the object.</param>
        /// <param name="fieldName">the fieldName of the object.</param>
        /// <returns>the value of the object.</returns>
        public static int getStrToInt(Type cls, string fieldName)
        {
            try
            {
                // GetField without binding flags finds public fields only.
                FieldInfo field = cls.GetField(fieldName);
                try
                {
                    if (field == null)
                    {
                        Debug.GetInstance().Log(1, "Field(" + fieldName + ") not found in " + cls.Name);
                        return 0;
                    }
                    if (field.GetType() == typeof(int))
                    {
                        return (int)field.GetValue((object)cls);
                    }
                    return (int)field.GetValue((object)cls);
                }
            catch (IllegalArgumentException)
                {
                Debug.GetInstance().Log(1, "IllegalArgumentException in " + cls.Name);
                }
            catch (IllegalAccessException)
                {
                Debug.GetInstance().Log(1, "IllegalAccessException in " + cls.Name);
                }
            }
            catch (NoSuchFieldException)
            {
    Debug.GetInstance().Log(1, "Field(" + fieldName + ") not found in " + cls.Name);
    }
	catch (System.Security.SecurityException)
    {
    Debug.GetInstance().Log(1, "SecurityException in " + cls.Name);
    }
	// Every failing path ends here, so the result is 0.
	return 0;
}

	/// <summary>
	/// <para>
	/// getClassNameToStrMap - returns a dictionary for a given class
	/// </para>
	/// </summary>
	/// 
	/// <param name="className">the className to get the values from.</param>
	/// <returns>the dictionary containing the key/value pairs <code>className</code> or null if the class wasn't
	/// found.</returns>
	public static Dictionary<string, object> getClassNameToStrMap(string className)
	{
		// This stays null when the class name cannot be resolved.
		Dictionary<string, object> hashMap = null;
		Type cls = null;
		try
		{
			cls = Type.GetType(className);
			if (cls != null)
			{
				FieldInfo[] classFields = cls.GetFields(BindingFlags.DeclaredOnly |
                        BindingFlags.Instance |
                        BindingFlags.Static |
                        BindingFlags.Public |
                        BindingFlags.NonPublic);
				hashMap = new Dictionary<string, object>();

				for (int i = 0; i < (classFields.Length); i++)
					{
					FieldInfo field = classFields[i];
					Type typ = field.FieldType;
					try
					{
						// An entry is added only for static fields whose type equals the class itself.
						if (typ == cls && field.IsStatic)
						{
							hashMap.Add(field.Name, field.GetValue((object)cls));
						}
				}
				catch (IllegalAccessException e)
					{
					Debug.GetInstance().Log(1, "IllegalArgumentException: " + e.Message);
					}
				}
		}
	}
	catch (ClassNotFoundException)
		{
		Debug.GetInstance().Log(1, "Class (" + className + ") not found");
	}
	return hashMap;
}

	/// <summary>
	/// <para>
	/// getClassNameToStr - returns the value for a given fieldname in a class of type object.
	/// </para>
	/// </summary>
	/// 
	/// <param name="className">the className of the object.</param>
	/// <param name="fieldName">the fieldName of the object.</param>
	/// <returns>the value of the object.</returns>
	public static string getClassNameToStr(string className, string fieldName)
	{
		Type cls = null;

		try
		{
			cls = Type.GetType(className);
			try
			{
				if (cls != null)
				{
					FieldInfo field = cls.GetField(fieldName);
					try
					{
						// A value is returned only when the field exists, is static and is of type string;
						// every other case falls through to null.
						if (field != null && field.IsStatic && field.FieldType == typeof(string))
						{
							return (string)field.GetValue((object)cls);
						}
				}
				catch (IllegalArgumentException)
					{
					Debug.GetInstance().Log(1, "IllegalArgumentException in " + cls.Name);
					}
				catch (IllegalAccessException)
					{
					Debug.GetInstance().Log(1, "IllegalAccessException in " + cls.Name);
					}
				}
		}
		catch (NoSuchFieldException)
			{
		Debug.GetInstance().Log(1, "Field(" + fieldName + ") not found in " + cls.Name);
			}
		catch (System.Security.SecurityException)
			{
		Debug.GetInstance().Log(1, "SecurityException in " + cls.Name);
		}
	}
	catch (ClassNotFoundException)
		{
		Debug.GetInstance().Log(1, "Class not found in " + cls.Name);
	}
	return null;
}
}
}
