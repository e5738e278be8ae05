/*
 * Positional record with value equality, bundling a RabbitMQ queue, host, port, receiver
 * credentials and virtual host.
 */
namespace EldeRex.Infrastructure.Messaging.Dtos;


public record class RabbitMQDeviceConfigDto(string Queue, string HashedReceiverPassword, string RemoteHostName, int Port, string ReceiverUserName, string VirtualHost);
