// Plays WMI's part for the TT_Importer provider, which WMI loads on Windows: for each line
// "Method<TAB>arg<TAB>arg..." on standard input it binds the instance through the [ManagementBind]
// method, as WMI binds the path TT_Importer.instanceId="1", invokes the [ManagementTask] method of
// that name with the arguments converted to its parameter types, and prints what it returns.
// Missing trailing arguments of reference type are passed as null, as WMI passes omitted ones.
// A line that names the class alone, "TT_Importer", lists its instances through the
// [ManagementEnumerator] method, as WMI answers an instance query, and prints each one's path.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Management.Instrumentation;
using System.Reflection;
using TorviTor;

var methods = typeof(TtImporter).GetMethods();
var bind = methods.Single(method => method.IsDefined(typeof(ManagementBindAttribute)));
var enumerate = methods.Single(method => method.IsDefined(typeof(ManagementEnumeratorAttribute)));
var entity = typeof(TtImporter).GetCustomAttribute<ManagementEntityAttribute>().Name;
var key = typeof(TtImporter).GetProperties().Single(property => property.IsDefined(typeof(ManagementKeyAttribute)));

string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
        continue;
    var fields = line.Split('\t');
    if (fields.Length == 1 && fields[0] == entity)
    {
        foreach (var instance in (IEnumerable)enumerate.Invoke(null, null))
            Console.WriteLine($"{entity}.{key.GetCustomAttribute<ManagementKeyAttribute>().Name}=\"{key.GetValue(instance)}\"");
        continue;
    }
    var task = methods.FirstOrDefault(method => method.Name == fields[0] && method.IsDefined(typeof(ManagementTaskAttribute)));
    if (task == null)
    {
        Console.WriteLine($"error: TT_Importer has no method {fields[0]}");
        continue;
    }
    var parameters = task.GetParameters();
    var arguments = fields.Skip(1).ToArray();
    if (arguments.Length > parameters.Length || parameters.Skip(arguments.Length).Any(parameter => parameter.ParameterType.IsValueType))
    {
        Console.WriteLine($"error: {task.Name} takes {parameters.Length} argument(s): " +
                          string.Join(", ", parameters.Select(parameter => $"{parameter.ParameterType.Name} {parameter.Name}")));
        continue;
    }
    try
    {
        var instance = bind.Invoke(null, new object[] { "1" });
        var values = parameters.Select((parameter, index) => index < arguments.Length
            ? Convert.ChangeType(arguments[index], parameter.ParameterType, CultureInfo.InvariantCulture)
            : null).ToArray();
        Console.WriteLine(task.Invoke(instance, values));
    }
    catch (Exception e)
    {
        var cause = (e as TargetInvocationException)?.InnerException ?? e;
        Console.WriteLine($"error: {cause.GetType().Name}: {cause.Message}");
    }
}
