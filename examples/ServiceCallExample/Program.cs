using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using Melvitia.Exceptions;
using Melvitia.Exceptions.Common;
using Melvitia.Exceptions.DevComm;
using Melvitia.Types;

// Service side: reading the logger failed; the logger also answered with an error code.
FaultException fault;
try
{
    DevCommException exc = DevCommException.Create("Reading records of logger SN 1042 failed.",
        new TimeoutException("No answer within 2000 ms."), DevCommErrorEnum.SOEFailGetNumberOfRecords);
    exc.AddRelatedException(DevCommException.CreateErrorResponse(132, DevType.Multilogger));
    throw exc;
}
catch (Exception e)
{
    fault = ExcHelper.ExceptionToFault(e);
}

// The wire: WCF carries the fault's detail with the DataContractSerializer.
var serializer = new DataContractSerializer(typeof(CommServiceFaultDetail));
var wire = new MemoryStream();
serializer.WriteObject(wire, ((FaultException<CommServiceFaultDetail>)fault).Detail);
wire.Position = 0;
var detail = (CommServiceFaultDetail)serializer.ReadObject(wire);

// Client side: explore what was caught.
var explorer = new ExcExplorer(new FaultException<CommServiceFaultDetail>(detail, fault.Reason));
Console.WriteLine("== UserMessage ==");
Console.WriteLine(explorer.UserMessage);
Console.WriteLine();
Console.WriteLine("== UserMessageWithAllMessages ==");
Console.WriteLine(explorer.UserMessageWithAllMessages);
Console.WriteLine("== FullDebug ==");
Console.WriteLine(explorer.FullDebug);
