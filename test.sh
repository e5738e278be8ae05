#!/usr/bin/env bash
# Builds every project of the solution and runs all tests.
set -euo pipefail
cd "$(dirname "$0")"
dotnet test EldeRex.slnx
