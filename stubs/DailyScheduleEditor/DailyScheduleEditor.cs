// Stands in for the outside daily schedule editor, which cannot be had here: it calls one operation of the running
// program's remote daily schedule service over the .NET Remoting IPC channel (ipc://Jalbeno/RemoteObject), as the
// editor does, and prints the answer.
// Usage: mono DailyScheduleEditor.exe OPERATION ARGUMENTS..., dates as yyyy-MM-ddTHH:mm, e.g.
//   GetNameByMatchCode MEA 12 "10:00-12:00" 3 | CastActivity 12 "10:00-12:00" 3 | DeleteCast 12 | EditActivity 12 3
//   DeleteActivity 12 | AddActivity 2024-05-02T10:00 2024-05-02T12:00 3 | DeleteOneCast Meier 12 | AddFreeDays 2024-05-02 3
using System;
using System.Globalization;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Jalbeno.Remote;

namespace Jalbeno.Stubs.DailyScheduleEditor
{
    public static class DailyScheduleEditor
    {
        private static int Main(string[] args)
        {
            ChannelServices.RegisterChannel(new IpcChannel(), false);
            var service = (IRemoteDailyScheduleService)Activator.GetObject(typeof(IRemoteDailyScheduleService), "ipc://Jalbeno/RemoteObject");
            object result;
            switch (args[0])
            {
                case "GetNameByMatchCode":
                    result = service.GetNameByMatchCode(args[1], int.Parse(args[2]), args[3], int.Parse(args[4]));
                    break;
                case "CastActivity":
                    result = service.CastActivity(int.Parse(args[1]), args[2], int.Parse(args[3]));
                    break;
                case "DeleteCast":
                    var names = service.DeleteCast(int.Parse(args[1]));
                    result = names == null ? "(null)" : string.Join("; ", names);
                    break;
                case "EditActivity":
                    result = service.EditActivity(int.Parse(args[1]), int.Parse(args[2]));
                    break;
                case "DeleteActivity":
                    result = service.DeleteActivity(int.Parse(args[1]));
                    break;
                case "AddActivity":
                    result = service.AddActivity(Date(args[1]), Date(args[2]), int.Parse(args[3]));
                    break;
                case "DeleteOneCast":
                    result = service.DeleteOneCast(args[1], int.Parse(args[2]));
                    break;
                case "AddFreeDays":
                    result = service.AddFreeDays(Date(args[1]), int.Parse(args[2]));
                    break;
                default:
                    Console.Error.WriteLine("Unknown operation " + args[0]);
                    return 2;
            }
            Console.WriteLine(result);
            return 0;
        }

        private static DateTime Date(string text)
        {
            return DateTime.ParseExact(text, new[] { "yyyy-MM-dd'T'HH:mm", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }
    }
}
