#!/usr/bin/env bash
# Starts the web service's replacement on 127.0.0.1:5080 (what it receives goes to broker-data/), then the app on it.
set -e
cd "$(dirname "$0")/.."
dotnet build -v q stubs/BrokerApi >/dev/null
dotnet build -v q example >/dev/null
dotnet stubs/BrokerApi/bin/Debug/net10.0/BrokerApi.dll --urls http://127.0.0.1:5080 --data broker-data &
broker=$!
trap 'kill $broker' EXIT
until (echo > /dev/tcp/127.0.0.1/5080) 2>/dev/null; do sleep 0.2; done
IXRATIA_BROKER_URL=http://127.0.0.1:5080/ dotnet example/bin/Debug/net10.0/IxraTia.Example.dll
