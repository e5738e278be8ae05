/*
 * Print message states with explicit values from one to four.
 */
namespace EldeRex.Infrastructure.Api.Printing.Dtos;

public enum MessageStatus
{
	InQueue = 1,
	Recovered = 2,
	Failed = 3,
	Printed = 4
}
