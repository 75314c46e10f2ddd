// Stand-in for the ReactiveUI.Fody weaver. On every class deriving from ReactiveUI.ReactiveObject:
// a [Reactive] auto-property's setter becomes RaiseAndSetIfChanged on its backing field, and an
// [ObservableAsProperty] property gets a field "$Name" for the helper that ToPropertyEx stores,
// its getter returning the helper's Value (default until the helper is stored).
// Other classes are left as they are.
using System.Collections.Generic;
using System.Linq;
using Fody;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;

public class ModuleWeaver : BaseModuleWeaver
{
    const string ReactiveAttribute = "ReactiveUI.Fody.Helpers.ReactiveAttribute";
    const string ObservableAsPropertyAttribute = "ReactiveUI.Fody.Helpers.ObservableAsPropertyAttribute";

    public override bool ShouldCleanReference => false;

    public override IEnumerable<string> GetAssembliesForScanning()
    {
        yield return "ReactiveUI";
        yield return "netstandard";
        yield return "mscorlib";
    }

    public override void Execute()
    {
        var raise = ModuleDefinition.ImportReference(FindTypeDefinition("ReactiveUI.IReactiveObjectExtensions")
            .Methods.Single(m => m.Name == "RaiseAndSetIfChanged"));
        var helper = FindTypeDefinition("ReactiveUI.ObservableAsPropertyHelper`1");
        var helperValue = ModuleDefinition.ImportReference(helper.Properties.Single(p => p.Name == "Value").GetMethod);
        var helperRef = ModuleDefinition.ImportReference(helper);

        // Only subclasses of ReactiveObject are woven here. ReactiveUI.Fody also weaves types
        // whose base implements IReactiveObject.
        foreach (var type in ModuleDefinition.GetTypes().Where(IsReactiveObject))
        {
            TypeReference self = type.HasGenericParameters ? type.MakeGenericInstanceType(type.GenericParameters.ToArray()) : type;

            foreach (var property in type.Properties.Where(p => Has(p, ReactiveAttribute)))
            {
                // A [Reactive] property that is not an auto-property is skipped without a message.
                // ReactiveUI.Fody reports it as a build error.
                var backing = type.Fields.SingleOrDefault(f => f.Name == $"<{property.Name}>k__BackingField");
                // A property with written accessors has no backing field and raises by itself.
                if (backing == null || property.SetMethod == null)
                    continue;

                var call = new GenericInstanceMethod(raise);
                call.GenericArguments.Add(self);
                call.GenericArguments.Add(property.PropertyType);
                var il = Rewrite(property.SetMethod);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldflda, FieldOf(backing, self));
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Ldstr, property.Name);
                il.Emit(OpCodes.Call, call);
                il.Emit(OpCodes.Pop);
                il.Emit(OpCodes.Ret);
            }

            foreach (var property in type.Properties.Where(p => Has(p, ObservableAsPropertyAttribute)))
            {
                var fieldType = helperRef.MakeGenericInstanceType(property.PropertyType);
                var field = new FieldDefinition("$" + property.Name, FieldAttributes.Private, fieldType);
                type.Fields.Add(field);
                var value = new MethodReference(helperValue.Name, helperValue.ReturnType, fieldType) { HasThis = true };

                var getter = property.GetMethod;
                var il = Rewrite(getter);
                var empty = new VariableDefinition(property.PropertyType);
                getter.Body.Variables.Add(empty);
                getter.Body.InitLocals = true;
                var hasHelper = Instruction.Create(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldfld, FieldOf(field, self));
                il.Emit(OpCodes.Brtrue_S, hasHelper);
                il.Emit(OpCodes.Ldloc, empty);
                il.Emit(OpCodes.Ret);
                il.Append(hasHelper);
                il.Emit(OpCodes.Ldfld, FieldOf(field, self));
                il.Emit(OpCodes.Callvirt, value);
                il.Emit(OpCodes.Ret);
            }
        }
    }

    static bool Has(PropertyDefinition property, string attribute) =>
        property.CustomAttributes.Any(a => a.AttributeType.FullName == attribute);

    static bool IsReactiveObject(TypeDefinition type)
    {
        for (var baseType = type.BaseType; baseType != null; baseType = baseType.Resolve()?.BaseType)
        {
            if (baseType.FullName == "ReactiveUI.ReactiveObject")
                return true;
        }
        return false;
    }

    static FieldReference FieldOf(FieldDefinition field, TypeReference self) =>
        self is GenericInstanceType ? new FieldReference(field.Name, field.FieldType, self) : field;

    static ILProcessor Rewrite(MethodDefinition method)
    {
        method.Body.Instructions.Clear();
        method.Body.Variables.Clear();
        method.Body.ExceptionHandlers.Clear();
        return method.Body.GetILProcessor();
    }
}
