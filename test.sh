#!/usr/bin/env bash
# Builds every project of the solution and runs all tests. The messaging tests need a RabbitMQ
# broker on this machine: it is installed (Debian's rabbitmq-server) where missing and started
# where not running.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v rabbitmq-server >/dev/null 2>&1 && [ ! -x /usr/sbin/rabbitmq-server ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq rabbitmq-server >/dev/null
fi
export PATH="$PATH:/usr/sbin"
if ! rabbitmq-diagnostics -q ping >/dev/null 2>&1; then
  rabbitmq-server -detached
fi
for _ in $(seq 60); do
  rabbitmq-diagnostics -q ping >/dev/null 2>&1 && break
  sleep 1
done
rabbitmqctl -q await_startup

dotnet test EldeRex.slnx
