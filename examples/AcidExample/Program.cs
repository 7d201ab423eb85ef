using System;
using Acid_Library;

// Evaluates an expression with Acid_Library: AcidExample <user> <serial> <expression>.
// The serial check of AcidParser stays in force: a serial not made for the user is refused.
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: AcidExample <user> <serial> <expression>");
            return 2;
        }
        try
        {
            var parser = new AcidParser(args[0], args[1]);
            Console.WriteLine(parser.ParseAdvanced(args[2]));
            return 0;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
            return 1;
        }
    }
}
